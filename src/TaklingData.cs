/*
 * Forwards game events to the TalkingData analytics SDK. Apart from the empty OnError, each Unity
 * callback and event method returns at once when SCfg.channel is "none", so that channel sends
 * nothing. Start opens the session with the app id and channel, and OnDestroy ends it.
 * setUserInfor creates the account that refreshUsrLev later updates. The other methods pass
 * charges, rewards, item use and mission progress straight through.
 */
using UnityEngine;

public class TaklingData : MonoBehaviour {
	private const string appid = "YOUR_TALKINGDATA_APP_ID";
	public static TaklingData self;
	private TDGAAccount account;
	/// <summary>
	/// Each new instance replaces self, so static callers reach the one constructed last.
	/// </summary>
	public TaklingData () {
		self = this;
	}
	void Start () {
		if (SCfg.channel == "none") {
			return;
		}

		Debug.Log ("start...!!!!!!!!!!");


		TalkingDataGA.OnStart (appid, SCfg.channel);
	}

	void OnDestroy () {
		if (SCfg.channel == "none") {
			return;
		}

		TalkingDataGA.OnEnd ();
		Debug.Log ("onDestroy");
	}

	public void setUserInfor(StUser user){
		if (SCfg.channel == "none") {
			return;
		}

		// The account id is the user id as text.
		account = TDGAAccount.SetAccount(user.id.ToString());
		AccountType type = AccountType.REGISTERED;
		// The channel mi maps to TYPE1; every other channel is recorded as REGISTERED.
		switch (SCfg.channel) {
		case "mi":
			type = AccountType.TYPE1;
			break;
		default:
			type = AccountType.REGISTERED;
			break;
		}
		account.SetAccountType(type);
		account.SetAccountName(user.name);
		account.SetLevel(user.lvl);
	}
	public void refreshUsrLev(int lev){
		if (SCfg.channel == "none") {
			return;
		}
		// account is set only in setUserInfor, so that method must run first.
		account.SetLevel (lev);
	}
	/// <summary>
	/// 充值请求 
	/// </summary>
	/// <param name="orderid">订单号</param>
	/// <param name="iapID">充值类型</param>
	/// <param name="money">充值的法币数量</param>
	/// <param name="moneyType">法币的货币类型ISO-4217三位字母</param>
	/// <param name="virMoney">充值后得到的虚拟币数量</param>
	/// <param name="paymentType">充值渠道名称 alipay，wechat，googlepay，applepay</param>
	public void OnCharge(string orderid,string iapID,double money,string moneyType,double virMoney,string paymentType ){
		if (SCfg.channel == "none") {
			return;
		}
		TDGAVirtualCurrency.OnChargeRequest(orderid,iapID,money,moneyType,virMoney,paymentType);
	}
	public void OnChargeSuccess(string oredeid,int unquidID){
		if (SCfg.channel == "none") {
			return;
		}
		TDGAVirtualCurrency.OnChargeSuccess(oredeid); 
		// After reporting success, the network client is asked to delete the order notification
		// with this id.
		Net.Client ().deleteOrderNotifys (unquidID);
	}
	/// <summary>
	/// 特殊情况下的receive.花费virtualcurrencyamount虚拟币获取道具。
	/// </summary>
	/// <param name="virtualCurrencyAmount">虚拟币数量.</param>
	/// <param name="reason">获取道具记录.</param>
	public void OnReward(double virtualCurrencyAmount,string reason){
		if (SCfg.channel == "none") {
			return;
		}
		TDGAVirtualCurrency.OnReward(virtualCurrencyAmount, reason);
	}
	/// <summary>
	/// 购买
	/// </summary>
	/// <param name="item">购买的道具</param>
	/// <param name="num">购买的道具个数,一般=1</param>
	/// <param name="priceInVirtualCurrency">购买是的价格(虚拟币)</param>
	public void OnPurchase(string item , int num , double priceInVirtualCurrency){
		if (SCfg.channel == "none") {
			return;
		}
		TDGAItem.OnPurchase(item, num, priceInVirtualCurrency);
	}
	
	/// <summary>
	/// 使用道具
	/// </summary>
	/// <param name="item">Item.</param>
	/// <param name="num">Number.</param>
	public void OnUse(string item, int num){
		if (SCfg.channel == "none") {
			return;
		}
		TDGAItem.OnUse(item, num);
	}
	/// <summary>
	/// 开始任务
	/// </summary>
	/// <param name="missionId">任务id</param>
	public void OnBeginTask(string missionId)
	{
		if (SCfg.channel == "none") {
			return;
		}
		TDGAMission.OnBegin(missionId);		
	}
	
	/// <summary>
	/// 完成任务
	/// </summary>
	/// <param name="missionId">任务id</param>
	public void OnCompletedTask(string missionId)
	{
		if (SCfg.channel == "none") {
			return;
		}
		TDGAMission.OnCompleted(missionId);
	}
	
	/// <summary>
	/// 任务失败
	/// </summary>
	/// <param name="missionId">任务id</param>
	/// <param name="cause">原因</param>
	public void OnFailedTask(string missionId, string cause)
	{
		if (SCfg.channel == "none") {
			return;
		}
		TDGAMission.OnFailed(missionId, cause);
	}
	
	/// <summary>
	/// 异常处理
	/// </summary>
	/// <param name="errorMsg">异常信息</param>
	public void OnError(string errorMsg)
	{
	}
}
