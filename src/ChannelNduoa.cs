/*
 * Login and payment entry points for this channel: init, login and OnInitSuccess each assign
 * GLVar.uid a fresh Utl.uuid(), login runs its callback at once, and pay only logs the charge
 * point.
 */
using UnityEngine;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class ChannelNduoa:MonoBehaviour {
	private const string JavaClassName = "com.telsatix.koc.nduoa.Koc";
	public static ChannelNduoa self;
	private const string waresid = "YOUR_WARES_ID";
	private bool isDebug;
	
	public ChannelNduoa(){
		// Stores this instance in the static self so other code can reach it; a later instance
		// replaces it.
		self=this;
	}
	
	public void init(CallbackNoneParam callback){
		initCallback = callback;
		GLVar.uid = Utl.uuid();
	}
	
	CallbackNoneParam initCallback;
	CallbackNoneParam loginCallback;
	public void login(CallbackNoneParam callback){ 
		loginCallback = callback;
	    
		GLVar.uid = Utl.uuid();
		// Invoked without the null check that OnInitSuccess applies to initCallback, so callers
		// must pass a non-null callback.
		loginCallback();
	}
	public void pay(int orderSerial, int chargePoint ,int price, int quantity)
	{
		Debug.Log("nduoa ================ pay==="+chargePoint);
	}
	
	private void OnInitSuccess(string result)
	{
		GLVar.uid=Utl.uuid();
		if(initCallback!=null){
		initCallback();
		}
	}
	
	private void OnPaySuccess(string result)
	{
		UIPRequestLoading.self.closeRLoadView();
	}
	private void OnPayFail(string msg)
	{
		UIPAlert.self.initView(msg,null,null);
		UIPRequestLoading.self.closeRLoadView();
	}
}
