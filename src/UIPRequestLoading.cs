/*
 * Shows a spinning loading overlay while a request is pending. initLoadingView shows the panel,
 * initSelfView schedules a close after 20 seconds, and closeRLoadView cancels that timer and hides
 * the panel.
 */
using UnityEngine;

public class UIPRequestLoading : UIPBase {
    public static UIPRequestLoading self;
	public UISprite loadSpr;
	private float angle = 0;

	
	public UIPRequestLoading ()
	{
		self=this;
	}
	
	private void OnClick() {
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
		//该方法表示在指定时间后做指定操作
		//防止请求内容过大导致界面不关闭的情况		
		CancelInvoke();
		Invoke("invokeCloseView",20);
	}
	
	// Update is called once per frame
	void Update () {
		base.Update();
		// Spins the sprite 800 degrees per second about z, scaled by frame time.
		angle -=  Time.deltaTime * 800;
		loadSpr.transform.localEulerAngles =new Vector3(0,0,angle);
	}
	
	public void initLoadingView(){
		NPanelManager.showPanel(self);
	}
	
	private void invokeCloseView(){
		closeRLoadView();
	}
	
	public void closeRLoadView(){
		CancelInvoke();
		NPanelManager.hidePanel(self);
	}
}
