/*
 * Drives the loading screen: it prepares config data, animates a running character across a
 * progress bar, and logs the player in. On Start, updateCfg copies the bundled version file if
 * needed and asks DatabaseUpdate which tables changed. checkDataUpdate then polls until each
 * listed .pb file exists, after which doCfgData loads every table in cfgList into
 * SystemDataEntity.dataMap and checkVersion sets GLVar.isFinishCfgData. Meanwhile refreshPanel
 * logs in at once when GLVar.uid is set, or lets channelProc wait on that flag before running a
 * channel login. login schedules a 60-second timeout that procNetwork cancels, and a successful
 * onLogin response leads to the town or a notice panel.
 */
using Toolkit;
using UnityEngine;
using pumpkin.text;
using pumpkin.swf;
using data;
using System;
using System.Collections;
using pumpkin.events;
using CocService;
using System.Collections.Generic;

public class UIPLoading : NAbsPanel {
	public UISprite SpriteBG;
	public UISprite TiledSprite_loading_脚印;
	public GameObject barbarian;
	public MovieClipBehaviour movieClip;
	int index;
	/// <summary>
	/// Character animation files cycled by showProgress and moveRole; index points at the next one
	/// to load and wraps to 0 after the ninth.
	/// </summary>
	string[] swfList ={"barbarian.swf","archer.swf","goblin.swf","giant.swf","pekka.swf","wallbreaker.swf","wizard.swf","villager.swf","worker.swf"};

	/// <summary>
	/// Names of the config tables that doCfgData loads, each read as the name plus ".pb" and stored
	/// in SystemDataEntity.dataMap under that name.
	/// </summary>
	string[] cfgList ={"townhall_levels","hints","characters","building_classes","obstacles","decos","traps","spells","animations",
		"experience_levels","alliance_badges","billing_packages","credits","effects","faq","globals","locales","missions",
		"npcs","particle_emitters","projectiles","resource_packs","resources","shields","golden_cup_count","buildings","achievements",
		"texts","alliance_portal","newbie_guide","huodong"};

	/// <summary>
	/// needUpdate holds the table names DatabaseUpdate.check reported; cfgdataMap marks with true
	/// those whose .pb file has been found, so checkDataUpdate tests each name's file only until it
	/// exists.
	/// </summary>
	ArrayList needUpdate = new ArrayList ();
	Hashtable cfgdataMap = new Hashtable();	
	
	public static UIPLoading _self = null;
	/// <summary>
	/// Looks the panel up by the name "PanelLoading" on first use and caches it in _self; the
	/// static loginGame relies on this to reach isSpec and chooseUserLoadGame.
	/// </summary>
	public static UIPLoading self()
	{
		if(_self == null)
		{
			_self = (UIPLoading)NPanelManager.getPanel("PanelLoading");
		}
		return _self;
	}
	
	public override void showPanel ()
	{
        // Cancels every pending Invoke first, so showing the panel again does not leave a second
        // moveRole loop, retry or timeout running beside the new ones.
        CancelInvoke();
		showWithEffect();
		refreshPanel();
	}
	
	public override void hidePanel ()
	{
		hideWithEffect(true); 
		// Stops the self-rescheduling moveRole loop, any pending login retry or timeout, and
		// running coroutines such as the config loaders.
		CancelInvoke();
		StopAllCoroutines();
	}
	
	public override void procNetwork (OnNetWorkData data)
	{
		// Any response, success or failure, cancels the 60-second timeout that login scheduled.
		CancelInvoke("loginTimeOut");
		if(data.succ>=0)
		{
			switch(data.interfaceName)
			{
				case "onLogin":
					Debug.Log("登陆加载成功");
					GLVar.isLogined=true;
					GLVar.currMode = GLVar.Mode.normal;
				{
					// For onLogin, data.obj carries a count that is passed to the notice panel as
					// bfiTimes; zero or less goes straight to building the player's town, which
					// ends in onFinishLoading.
					int totalBfi = (int)data.obj;
					if(totalBfi <= 0)
					{
						SCfg.self.town.init(StorageStruct.my, new CallbackNoneParam(onFinishLoading));
					}
					else
					{
						UIPBeFightedNote.self.bfiTimes = totalBfi;
						NPanelManager.showTopPanel(UIPBeFightedNote.self,true,true);
					}

					TaklingData.self.setUserInfor(StorageStruct.my);  // talking data set user information
				}
					break;
			}
		}
		else
		{
			switch(data.interfaceName)
			{
			case "onLogin":
				// A succ of -5 shows the wrong-client-version alert and stops; any other failure
				// retries login after 5 seconds, cancelling an earlier pending retry so only one
				// is queued.
				if(data.succ == -5)
				{
					UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
					string content = DTexts.getStrByTid("TID_ERROR_POP_UP_WRONG_CLIENT_VERSION");
					UIPAlert.self.initView(string.Empty,content,null,null,-1);
					
				}
				else
				{
					CancelInvoke("login");
					Invoke("login",5.0f);
				}
				break;
			}
		}
	}

	void onFinishLoading()
	{
		// The main panel appears 3 seconds after town setup reports completion.
		Invoke("showMainPanel", 3f);
	}

	void showMainPanel()
	{
		NPanelManager.showTopPanel(UIPMyAnchor.self);
	}

	public override void refreshPanel ()
	{
		// Stretches the background to the screen size divided by NSetZoom.zoomValue.
		SpriteBG.transform.localScale = new Vector3(Screen.width/NSetZoom.zoomValue,Screen.height/NSetZoom.zoomValue,1);
		
		StartCoroutine(showProgress());

        UIRootCameraScroll.self.hideOffsetChildrensView();		
		// With a stored uid the login starts immediately; otherwise channelProc waits for config
		// data and picks a channel login.
		if(GLVar.uid != string.Empty)
		{
			login();
		}
        else 
        {
            Invoke("channelProc", 1f);
        }
	}
	
	IEnumerator showProgress()
	{
		barbarian.transform.localPosition = new Vector3(-257,-187,-1);
		TiledSprite_loading_脚印.transform.localScale = new Vector3(0,17,1);
		// Picks a random starting character; the guard wraps an out-of-range result to 0, and the
		// increment afterwards makes moveRole load the next file on the first wrap.
		index = NumEx.NextInt(0,swfList.Length-1);
		if(index >= swfList.Length)
		{
			index = 0;
		}
		
		movieClip.setUri("coc/SWF/characters/"+swfList[index]);
		movieClip.symbolName = "RightRun_1";
		movieClip.movieClip.setSymbolName("RightRun_1");
		movieClip.movieClip.gotoAndPlay(1);
		index ++ ;

		// moveRole reschedules itself, so this call starts the animation loop that runs until
		// CancelInvoke.
		moveRole();
		yield return null;
	}

    void channelProc() 
    {
        // Polls once a second until checkVersion sets GLVar.isFinishCfgData; if checkVersion
        // leaves it false, this keeps polling and no login starts from here.
        if (!GLVar.isFinishCfgData)
        {
            Invoke("channelProc", 1.0f);
        }
        else 
        {
            if (string.IsNullOrEmpty(GLVar.uid))
            {
                // On iOS and Android, recognized SCfg.channel values first initialize that
                // channel's SDK, whose callback leads to a channel login that finally calls login;
                // any other channel or platform calls login directly.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if (SCfg.channel == "app")
                    {
                        //app本身不需要初始化,有相应的容错功能
                        login();
                    }
                    else if (SCfg.channel == "91ios")
                    {
                        Channel91Ios.self.init(doLogin91);
                    }
                    else if (SCfg.channel == "25pp")
                    {
                        Debug.LogError("-----------doLogin25PP");
                        Channel25PP.self.init(doLogin25PP);
                    }
                    else
                    {
                        login();
                    }
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    if (SCfg.channel == "mi" || SCfg.channel == "360")
                    {
                        ChannelMI.self.init(doLoginMI);
                    }
                    else if (SCfg.channel == "91and")
                    {
                        Channel91And.self.login(login);
                    }
                    else if (SCfg.channel == "downjoy")
                    {
                        ChannelDownjoy.self.init(doLoginDownjoy);
                    }
                    else if (SCfg.channel == "ucAnd")
                    {
                        ChannelUCAnd.self.init(doLoginUC);
                    }
                    else if (SCfg.channel == "inapppay")
                    {
                        ChannelIapppay.self.init(login);
                    }
                    else if (SCfg.channel == "nduoa")
                    {
                        ChannelNduoa.self.init(login);
                    }
                    else if (SCfg.channel == "gfanAnd")
                    {
                        ChannelGfanAnd.self.init(doLoginGfan);
                    }
                    else
                    {
                        login();
                    }
                }
                else
                {
                    login();
                }
            }
            else
            {
                login();
            }
        }
    }

	void doCheckUpgrade91()
	{
		if(SCfg.channel == "91and")
		{
			Channel91And.self.checkUpgrade(doLogin91);
		}
		else if(SCfg.channel == "91ios")
		{
		}
	}
	
	void doLoginMI()
	{
		ChannelMI.self.login(login);
	}
	
	void doLogin25PP()
	{
		Channel25PP.self.login(login);

	}
	
	void doLoginDownjoy()
	{
		ChannelDownjoy.self.login(login);
	}
	
	/// <summary>
	/// Used as an init or upgrade-check callback; routes to the SDK login matching SCfg.channel and
	/// does nothing for other channels.
	/// </summary>
	void doLogin91()
	{
		if(SCfg.channel == "91and")
		{
			Channel91And.self.login(login);
		}
		else if(SCfg.channel == "91ios")
		{
			Channel91Ios.self.login(login);
		}
	}
	
	void doLoginUC()
	{
		if(SCfg.channel == "ucAnd")
		{
			ChannelUCAnd.self.login(login);
		}
	}
	
	void doLoginGfan()
	{
		if(SCfg.channel == "gfanAnd")
		{
			ChannelGfanAnd.self.login(login);
		}
	}
	
	/// <summary>
	/// Sends the login request and starts a 60-second timeout; procNetwork cancels it on the first
	/// response, otherwise loginTimeOut shows a forced-exit alert whose callback calls
	/// Main.outOfNetWork.
	/// </summary>
	public void login()
	{
		loginGame();
		Invoke("loginTimeOut",60f);
	}
	
	void loginTimeOut()
	{
        UIPAlert.self.initView("TID_qiangzhituichu", doLoginTimeOut, null);
	}
	void doLoginTimeOut(object obj)
	{
		Main.outOfNetWork(null);
	}
	
	/// <summary>
	/// Stops the heartbeat and resets CallCocServiceI.__uid to 0 before logging in. Language is 0
	/// for an English system and 1 for any other; the resolution is sent as height_width, so a
	/// screen 640 tall and 1136 wide gives "640_1136". The literal "0.98" is the same value
	/// checkVersion compares against.
	/// </summary>
	public static void loginGame ()
	{
		string uuid = Utl.uuid();
		string uid = Utl.uid();
		
		HeartBeat.stop();
		CallCocServiceI.__uid = 0;
		
		int language = 1;
		if(Application.systemLanguage == SystemLanguage.English )
		{
			language = 0;
		}
		
		// When isSpec is set, an account chooser alert is shown instead and chooseUserLoadGame
		// performs the login with the chosen values.
		if(self().isSpec)
		{
			UIPAlert.self.viewType = UIPAlert.AlertViewType.ChooseUser;
			UIPAlert.self.initView(string.Empty,string.Empty,self().chooseUserLoadGame,null,null,null,0);
		}
		else
		{
			Net.Client().login(uuid,uid,SCfg.channel,SystemInfo.deviceModel,language, (Screen.height+"_"+Screen.width),"0.98");
		}
	}

    public void chooseUserLoadGame(object o)
    {
        // The chooser passes a string array: element 0 becomes SCfg.channel and element 1 the uid
        // sent to the server; the rest of the request matches loginGame's.
        string[] ss = (string[])o;

        string uuid = Utl.uuid();
        string uid = Utl.uid();
        uid = ss[1];

        HeartBeat.stop();
        CallCocServiceI.__uid = 0;
        int language = 1;
        if (Application.systemLanguage == SystemLanguage.English)
        {
            language = 0;
        }
        SCfg.channel = ss[0];
        Net.Client().login(uuid, uid, SCfg.channel, SystemInfo.deviceModel, language, (Screen.height + "_" + Screen.width), "0.98");
    }

	private static bool isFinishCfgData = false;

	void moveRole()
	{
        // Once the character's x reaches 255, it jumps back to -257 and the next animation file is
        // loaded, wrapping index to 0 after the last.
        if (barbarian.transform.localPosition.x >= 255) 
		{
			barbarian.transform.localPosition = new Vector3(-257,-187,-1);
			if(index >= swfList.Length)
			{
				index = 0;
			}

			movieClip.setUri("coc/SWF/characters/"+swfList[index]);
			movieClip.symbolName = "RightRun_1";
			movieClip.movieClip.setSymbolName("RightRun_1");
			movieClip.movieClip.gotoAndPlay(1);
			index ++ ;
		}
		
		Vector3 pos = barbarian.transform.localPosition;
		// Moves 200 units per second of frame time; the same step widens the footprint trail until
		// its x scale reaches 525, and the trail is not reset when the character wraps.
		float deltaPos = Time.deltaTime*200;
		pos.x += deltaPos;
		barbarian.transform.localPosition = pos;

        if (TiledSprite_loading_脚印.transform.localScale.x < 525)
        {
			pos = TiledSprite_loading_脚印.transform.localScale;
			pos.x += deltaPos;
			TiledSprite_loading_脚印.transform.localScale = pos;
		}
		
		// Reschedules itself every 0.1 seconds; only CancelInvoke in showPanel or hidePanel stops
		// the loop.
		Invoke("moveRole",0.1f);
	}
	
	void Start ()
	{
		// Config data is prepared once: a later Start after GLVar.isFinishCfgData is set skips
		// reloading. The saved language preference defaults to 1.
		if(!GLVar.isFinishCfgData){
			StorageStruct.my.language = PlayerPrefs.GetInt("userLanguage",1);
			StartCoroutine(updateCfg());
		}
	}

	bool isSpec = false;
	
	IEnumerator updateCfg()
	{
		string cfgdataPath = Application.persistentDataPath + "/pbs/";
		if(!System.IO.Directory.Exists(cfgdataPath))
		{
			System.IO.Directory.CreateDirectory(cfgdataPath);
		}
		// Seeds the user directory with the bundled version file on first run. On Android the
		// bundled files sit inside the package, so they are read through WWW instead of the File
		// APIs.
		if(!System.IO.File.Exists(cfgdataPath+"version")){
			//将安装包内的文件拷贝到用户目录
			string vpath = FileEx.StreamingAssets()+"pbs/version";
			byte[] buff;
			if (Application.platform == RuntimePlatform.Android)	//于安卓平台
			{
				WWW www = new WWW(vpath);
				
				yield return www;
				
				buff = www.bytes;
			}else{
				buff = System.IO.File.ReadAllBytes(vpath);
			}
			System.IO.File.WriteAllBytes(cfgdataPath+"version",buff);
		}
		
		// Both collections are cleared before the check so a rerun starts from a fresh list of
		// changed tables.
		needUpdate.Clear ();
		cfgdataMap.Clear ();
		
		needUpdate.AddRange(DatabaseUpdate.check (cfgdataPath).Keys);
		
		checkDataUpdate();
	}

	void checkDataUpdate()
	{
		string cfgdataPath = Application.persistentDataPath + "/pbs/";
		bool hasUpdate = false;
		foreach(string cfgName in needUpdate)
		{
			// A name already marked true is not tested again; a missing file sets hasUpdate and
			// the whole check repeats a second later, so CfgData runs only after every listed file
			// exists, or at once when the list is empty.
			if(cfgdataMap[cfgName] == null){
				if(System.IO.File.Exists(cfgdataPath+cfgName+".pb"))
				{
					cfgdataMap[cfgName] = true;
				}
				else
				{
					hasUpdate = true;
				}
			}
		}
		
		if(hasUpdate){
			Invoke("checkDataUpdate",1.0f);
		}else
		{
			CfgData();
		}
	}

	void CfgData()
	{
		StartCoroutine(doCfgData());
	}

	//将下载好的文件和安装包内的文件进行整合
	IEnumerator doCfgData()
	{
		string cfgdataPath = Application.persistentDataPath + "/pbs/";
		
		foreach(string name in cfgList){
			string assets = cfgdataPath;
			
			// The downloaded copy in the user directory wins over the bundled one. On Android the
			// bundled file is read through WWW without an existence check; elsewhere a name with
			// no file in either place is skipped and its dataMap entry is left as it was.
			string fn = assets+name+".pb";
			byte[] buff=null;
			//如果有最新的配置数据，则取出。没有的话才是安装包内的
			if(System.IO.File.Exists(fn))
			{
				buff = System.IO.File.ReadAllBytes(fn);
			}
			else
			{
				assets= FileEx.StreamingAssets();
				fn = assets+"pbs/"+name+".pb";
				
				if (Application.platform == RuntimePlatform.Android)	//于安卓平台
				{
					WWW www = new WWW(fn);
					
					yield return www;
					
					buff = www.bytes;
				}
				else{
					if(System.IO.File.Exists(fn))
					{
						buff = System.IO.File.ReadAllBytes(fn);
					}else{
						continue;
					}
				}
			}
			
			data.SystemDataEntity.dataMap[name]=buff;
		}
		
		checkVersion();
	}

	//弹窗提示，下载已经更新过的数据
	void checkVersion()
	{
		string cfgdataPath = Application.persistentDataPath + "/pbs/";
		if(!System.IO.Directory.Exists(cfgdataPath))
		{
			System.IO.Directory.CreateDirectory(cfgdataPath);
		}

		string app_version = string.Empty;
		string version_u = cfgdataPath+"appVersion";

		// Fetches the appVersion file, then reads it if it exists. For example, a file holding
		// "1.02" parses to 1.02, which exceeds 0.98, so the version alert is shown and
		// GLVar.isFinishCfgData stays false; a value of 0.98 or less marks config data as
		// finished.
		DatabaseUpdate.downloadVersion("appVersion");
		if(System.IO.File.Exists(version_u))
		{
			app_version = System.IO.File.ReadAllText(version_u);
		}
		double newVersionCode = 0;
		newVersionCode = NumEx.stringToDouble(app_version);
		Debug.Log("newVersionCode ==" + newVersionCode +"    oldVersionCode==");
		if(newVersionCode > NumEx.stringToDouble("0.98"))
		{
			UIPAlert.self.initView("TID_ERROR_POP_UP_WRONG_CLIENT_VERSION",null,null);
			GLVar.isFinishCfgData = false;
		}else{
			GLVar.isFinishCfgData = true;
		}

		// The notice check runs whatever the version result.
		StartCoroutine(notification());
	}

	IEnumerator notification(){
		string url = "http://gate1.game-host.example/notification.txt";
		WWW www = new WWW(url);
		yield return www;

		// A fetched text whose trimmed form is non-empty is shown in an alert as fetched; a failed
		// request only logs the error together with the address.
		if(string.IsNullOrEmpty(www.error))
		{
			if(!string.IsNullOrEmpty(www.text.Trim()))
			{
				UIPAlert.self.initView(www.text,null,null);
			}
		}else{
			Debug.Log(www.error+":"+url);
		}
	}

}
