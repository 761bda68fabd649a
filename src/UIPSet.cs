/*
 * Drives the settings panel: sound and music toggles, language choice, renaming for placeholder
 * accounts, FAQ text, community links, quit and channel-specific buttons. initSelfView fills every
 * label from DTexts, builds the current-language cell and the language list, and closes all
 * sub-views. Each toggle flips a StorageStruct.my flag and sends all three settings through
 * systemSet. A language change goes through a confirmation alert before systemSet runs and the
 * loading panel is shown. Renaming sends setName, and the "onSetNameBack" reply stores the name
 * and closes the panel.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPSet : UIPBase {
	
	
    /// <summary>
    /// langs holds the language type ids for the language table, and their order sets the row
    /// order. langImgs maps the same ids to flag sprite names. Both are built once, when the class
    /// is initialized.
    /// </summary>
    public static ArrayList langs = getLanguage();
	
	public static Hashtable langImgs = getLanguageImgs();
	
	private string offStr=string.Empty;
	private string onStr=string.Empty;
	
	private string offSSprStr="icon_anniu_01";
	private string onSSprStr="icon_anniu_02";
	
	public UILabel titleLab;
	
	public UILabel btnSoundLab;
	public UILabel btnMusicLab;
	
	public UILabel soundMs;
	public UILabel musicMs;
	
	public UILabel qqWeiboLab;
	public UILabel versionLab;
	public UILabel btnQuitLab;
	
	public UILabel languageMSLab;
	public UILabel sinaWeiboLab;
	public UILabel qqQunLab;
	public UILabel renameLab;
	public UILabel zhuxiaoLab;
	public UILabel helpLab;
	
	public UISlicedSprite btnMusicSSpr;
	public UISlicedSprite btnSoundSSpr;
	public GameObject mainLanguageWrapObj;
	public GameObject chooseLGViewObj;
	public GameObject prefabeLanguage;
	public GameObject btnBackObj;
	
	public GameObject renameObj;
	public GameObject renameViewObj;
	public GameObject quitObj;
	public GameObject channelObj;
	public GameObject helpViewObj;
	
	public UIInput renameInp;
	
	public UITable languageTable;
	
	public UITable helpTable;
	
	private CellLanguage curLanguage;
	
	/// <summary>
	/// Looks the panel up by name in NPanelManager rather than through a static field.
	/// </summary>
	public static UIPSet self() {
        return (UIPSet)NPanelManager.getPanel("Panel_Set");
    }
	
	
	public override void operateWhenCloseView ()
	{
        base.operateWhenCloseView();
	}
	
	public override void handleNetwork (NAbsPanel.OnNetWorkData netData)
	{
		base.handleNetwork (netData);
		switch (netData.interfaceName) {
			case "onSetNameBack":
                // Codes 0 to 2 count as success: the text in renameInp becomes the stored name,
                // the anchor view refreshes and the panel closes. Other codes leave the panel
                // open.
                if (netData.succ >= 0 && netData.succ <= 2)
                {
					StorageStruct.my.name=renameInp.text;
					UIPMyAnchor.self.initVisitSelfView();
					clickCloseView();
				}
            break;//名字被修改
			case "onRandomNameBack":
                // Only fills the input; the name is not sent until updateUserName runs.
                renameInp.text=netData.obj.ToString();
            break;//随机姓名
		}
	}
	
	public override void initSelfView ()
	{
		base.initSelfView ();
        offStr=data.DTexts.getStrByTid("TID_SETTINGS_OFF");
		onStr=data.DTexts.getStrByTid("TID_SETTINGS_ON");
		titleLab.text=data.DTexts.getStrByTid("TID_SETTINGS_SCREEN_TITLE");
		
		soundMs.text=data.DTexts.getStrByTid("TID_SETTINGS_SFX")+":";//添加半角 冒号 
		musicMs.text=data.DTexts.getStrByTid("TID_SETTINGS_MUSIC")+":";
		
		versionLab.text=data.DTexts.getStrByTid("TID_banben")+"0.98";
		string qqgrp=string.Empty;
		// The community-group label depends on the channel, and clickQQQun uses the same test so
		// the label and its link match.
		string channel=UIDataUtil.getChannelForPayMoney();//获取渠道名
		if(channel=="mi" || channel=="none"){
			qqgrp=data.DTexts.getStrByTid("TID_QQQUN");
		}
		else{
			qqgrp=data.DTexts.getStrByTid("TID_QQQUN2");
		}
		qqQunLab.text=qqgrp;
		qqWeiboLab.text=data.DTexts.getStrByTid("TID_QQ_weibo");
		sinaWeiboLab.text=data.DTexts.getStrByTid("TID_sina_weibo");
		renameLab.text=data.DTexts.getStrByTid("TID_gaiming");
		zhuxiaoLab.text=data.DTexts.getStrByTid("TID_zhuxiao");
		
		Vector3 pos=quitObj.transform.localPosition;
		// The account counts as a placeholder when its name starts with a fixed prefix or is blank
		// after trimming. In that case the rename button is shown and the quit button moves to x
		// 115; otherwise quit sits at x 0.
		bool isVirtualUsr=	 (StorageStruct.my.name.IndexOf("玩家")==0) || ( string.Empty.Equals(StorageStruct.my.name.Trim() ));//是虚拟帐号
		if(isVirtualUsr){//虚拟帐号-没有正式账号
			renameInp.text=StorageStruct.my.name;
			pos.x=115;
            renameObj.SetActive(true);
		}else{
			pos.x=0;
			renameObj.SetActive(false);
		}
		quitObj.transform.localPosition=pos;
		
		btnMusicLab.text=StorageStruct.my.music?onStr:offStr;
		btnMusicSSpr.spriteName=StorageStruct.my.music?onSSprStr:offSSprStr;
		
		btnSoundLab.text=StorageStruct.my.soundEffect?onStr:offStr;
		btnSoundSSpr.spriteName=StorageStruct.my.soundEffect?onSSprStr:offSSprStr;
		
		btnQuitLab.text=data.DTexts.getStrByTid("TID_tuichu");
		
		initLanguage();
		UIScrollList.reListForTable(languageTable, prefabeLanguage, langs, typeof(CellLanguage), cellLanguageView);
		
		helpInfoView();
		
		// Closing the sub-views on every open ensures the panel always starts on its main view.
		clicBackBtn();
		initChannelView();
	}
	
	
	private void cellLanguageView(GameObject obj,object o){
		CellLanguage cl=obj.GetComponent<CellLanguage>();
		cl.initCellLanguageView((int)o,exceFunClickChooseLanguage);
	}
	
	/// <summary>
	/// Copies the chosen type into the header cell, closes the list and asks for confirmation. The
	/// alert passes the type to sureSetLanguage, and the settings panel closes at once. Nothing is
	/// applied until the player confirms.
	/// </summary>
	private void exceFunClickChooseLanguage(object o){
        CellLanguage oneLanguage = (CellLanguage)o;
        curLanguage.languageType = oneLanguage.languageType;
        curLanguage.refreshLanguage();
        chooseLangueView(false);

        string tipTitle = data.DTexts.getStrByTid("TID_POPUP_CHANGE_LANGUAGE_TITLE");
        string tipText = data.DTexts.getStrByTid("TID_POPUP_CHANGE_LANGUAGE");
        UIPAlert.self.initView(tipTitle,tipText , sureSetLanguage, oneLanguage.languageType);
        clickCloseView();
	}
	
	
	//切换语言
	private void sureSetLanguage(object o){
		int languageType=(int)o;
        // Sends the current music and sound flags with the new language, then shows the loading
        // panel on top.
        Net.Client().systemSet(StorageStruct.my.music, StorageStruct.my.soundEffect, languageType);
        NPanelManager.showTopPanel(UIPLoading.self());
	}
	
	private void clicBackBtn(){
		chooseLangueView(false);
		renameView(false);
        helpViewObj.SetActive(false);
	}
	
	private void chooseLangueView(bool isShow){
		btnBackObj.SetActive(isShow);
		chooseLGViewObj.SetActive(isShow);
	}
	
	private void clickToShowHelp(){
		resetHelpStateView(true);
		
		// After the help view is shown, a widget collider is added on the help label and its
		// centre is set to z -5.
		BoxCollider box=NGUITools.AddWidgetCollider(helpLab.gameObject);
		Vector3 bcP=box.center;
		bcP.z=-5;
		box.center=bcP;
	}
	
	private void resetHelpStateView(bool isShow){
		btnBackObj.SetActive(isShow);
		helpViewObj.SetActive(isShow);
	}
	
	/// <summary>
	/// 转换音乐按钮
	/// </summary>
	private void clickSetMusic(){
        StorageStruct.my.music = !StorageStruct.my.music;
        btnMusicLab.text = StorageStruct.my.music?onStr:offStr;
		// The pref is stored inverted: turning music off writes 1, and turning it on writes 0. The
		// sound toggle writes no pref.
		if(!StorageStruct.my.music)
		{
            PlayerPrefs.SetInt("musicSwitch", 1);
		}
		else
		{
            PlayerPrefs.SetInt("musicSwitch", 0);
		}
		btnMusicSSpr.spriteName=StorageStruct.my.music?onSSprStr:offSSprStr;
		Net.Client ().systemSet (StorageStruct.my.music, StorageStruct.my.soundEffect, StorageStruct.my.language);
	}
	
	private void clickSetSound(){
        StorageStruct.my.soundEffect = !StorageStruct.my.soundEffect;
        btnSoundLab.text = StorageStruct.my.soundEffect?onStr:offStr;
		btnSoundSSpr.spriteName=StorageStruct.my.soundEffect?onSSprStr:offSSprStr;
        Net.Client().systemSet(StorageStruct.my.music, StorageStruct.my.soundEffect, StorageStruct.my.language);
	}
	
	private void clickQuitGame(){
					
		// The confirmation uses an empty title and passes the text id itself as the message.
		UIPAlert.self.initView(string.Empty,"TID_tuichuqueren",quitGame,null);
	}
	
	private void quitGame(object o){
		
			// Clears isReShowMainBot before the application quits.
			UIPAlert.self.isReShowMainBot=false;
        Application.Quit();
	}
	
	private void helpInfoView(){
		string shieldTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_SHIELD");
		string shieldTitleText=data.DTexts.getStrByTid("TID_FAQ_TEXT_SHIELD");
				
		string nikeTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_DESTROYED");
		string nikeTitleText=data.DTexts.getStrByTid("TID_FAQ_TEXT_DESTROYED");
		
		string league=data.DTexts.getStrByTid("TID_FAQ_TITLE_CLAN");
		string lgText = data.DTexts.getStrByTid("TID_FAQ_TEXT_CLAN");
		
		string gfTitle = data.DTexts.getStrByTid("TID_FAQ_TITLE_RECRUIT");
		string gfText = data.DTexts.getStrByTid("TID_FAQ_TEXT_RECRUIT");
		
		string zffyTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_CONTROL");
        string zffyText = data.DTexts.getStrByTid("TID_FAQ_TEXT_CONTROL");
		
		string zdsdTitle = data.DTexts.getStrByTid("TID_FAQ_TITLE_TROOPS");
		string zdsdText=data.DTexts.getStrByTid("TID_FAQ_TEXT_TROOPS");
		
		string jbTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_TROPHIES");
        string jbText = data.DTexts.getStrByTid("TID_FAQ_TEXT_TROPHIES");
		
		string ssTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_SPELLS");
		string ssText = data.DTexts.getStrByTid("TID_FAQ_TEXT_SPELLS");
		
		string jlTitle=data.DTexts.getStrByTid("TID_FAQ_TITLE_UPGRADES");
        string jlText = data.DTexts.getStrByTid("TID_FAQ_TEXT_UPGRADES");
		
        // Joins nine title and text pairs, with each title on its own line and a blank line
        // between pairs; there is no trailing newline.
        string text = shieldTitle + "\n" + shieldTitleText + "\n\n" +
                      nikeTitle + "\n" + nikeTitleText + "\n\n" +
                      league + "\n" + lgText + "\n\n" +
                      gfTitle + "\n" + gfText + "\n\n" +
                      zffyTitle + "\n" + zffyText + "\n\n" +
                      zdsdTitle + "\n" + zdsdText + "\n\n" +
                      jbTitle + "\n" + jbText + "\n\n" +
                      ssTitle + "\n" + ssText + "\n\n" +
                      jlTitle + "\n" + jlText;

		helpLab.text=text;
		
	}
	
	
	public static ArrayList getLanguage(){
        return new ArrayList{1,0};
	}
	
	public static Hashtable getLanguageImgs(){
        Hashtable imgs = new Hashtable();
        imgs.Add(1, "language_guoqi_07");
        imgs.Add(0, "language_guoqi_01");
		return imgs;
	}
	
	private void clickSetLanguage(object o){
		chooseLangueView(true);
	}
	
	
	private void initLanguage(){
        languageMSLab.text = data.DTexts.getStrByTid("TID_SETTINGS_LANGUAGE");
		
        // The header cell is created once, under mainLanguageWrapObj at z -1, and reused;
        // refreshLanguage runs on every open.
        if (curLanguage == null)
        {
			GameObject obj=NGUITools.AddChild(mainLanguageWrapObj,prefabeLanguage);
			obj.name="LanguageCell";
			obj.transform.localPosition=new Vector3(0,0,-1);
			curLanguage = obj.GetComponent<CellLanguage>();
			curLanguage.initCellLanguageView(StorageStruct.my.language, clickSetLanguage);
			
		}
		if(curLanguage!=null){
			curLanguage.refreshLanguage();
		}
    }
	
	//点击了QQ群
	private void clickQQQun(){
		string urlStr=string.Empty;
		string channel=UIDataUtil.getChannelForPayMoney();//获取渠道名
		// Applies the same channel test as the label in initSelfView, so each group link matches
		// its label.
		if(channel=="mi" || channel=="none"){
            urlStr = "http://community.example/group/1001/home";
		}
		else{
            urlStr = "http://community.example/group/1002/home";
		}
		Application.OpenURL(urlStr);
	}
	
	private void clickQQWeiBo(){
		string urlStr="http://microblog.example/game";
		Application.OpenURL(urlStr); 
	}
	
	private void clickSinaWeiBo(){
		string urlStr="http://social.example/u/1000";
		Application.OpenURL(urlStr);
	}
	
	//----------------更改名
	
	private void clickToReName(){
		renameView(true);
	}
	
	private void renameView(bool isShow){
		btnBackObj.SetActive(isShow);
		renameViewObj.SetActive(isShow);
	}
	
	private void updateUserName(){
		string dName=renameInp.text.Trim();
		// The input is trimmed, and an empty result shows a red notice without sending anything.
		// handleNetwork later stores renameInp.text as the name.
		if(dName.Length<=0){
            UIDataUtil.noticeInfo("TID_bunengweikong", Color.red);
			return;
		}
		Net.Client().setName(dName);
	}
	
	private void randomName(){
		Net.Client ().randomName ();
	}
	
	private void initChannelView(){
		// The child to reveal is named "Ch" plus a suffix chosen by channel. Channels with no
		// suffix, including unlisted ones, look for "Ch" itself. If no such child exists nothing
		// is shown, and other children are never hidden.
		string channel="Ch";
		string channelForPayMoney=UIDataUtil.getChannelForPayMoney();
		switch(channelForPayMoney){
			case "360":
			break;
			case "91and":
			case "91ios":
				channel+="91";
			break;
			case "app":
			break;
			case "downjoy":
				channel+="DownLe";
			break;
			case "mi":
			break;
			case "ucAnd":
				channel+="UC";
			break;
			case "25pp":
				channel+="25PP";
            break;
            case "gfanAnd":
                channel += "GF";
                break;
		}
		Transform channelTran=channelObj.transform.FindChild(channel);
		if(channelTran!=null){
			channelTran.gameObject.SetActive(true);
		}
	}
	
	private void clickTo91(){
		// Checks SCfg.channel rather than getChannelForPayMoney; at most one of the two tests can
		// match.
		if(SCfg.channel=="91and"){
			Channel91And.self.enterCenter();
		}
		if(SCfg.channel=="91ios"){
			Channel91Ios.self.enter91();
		}
	}
	
	private void clickTo183(){
		if(SCfg.channel=="91and"){
			Channel91And.self.enterBBS();
		}
		if(SCfg.channel=="91ios"){
			Channel91Ios.self.enter18183();
		}
	}
	
	private void clickToDownLe(){
		ChannelDownjoy.self.enterCenter();
	}
	
	private void clickToUC(){
		ChannelUCAnd.self.enterUCCenter();
	}
	
	private void clickTo25PP(){
	}
	
	private void clickToZhuXiao(){
	}
}
