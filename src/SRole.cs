/*
 * Plays a map unit's SWF animations and passes frame events back to its owner. init chooses the
 * clip: a building whose SWF must be downloaded loads it from persistent storage, and otherwise
 * the MovieClipBehaviour's own clip is used. Every later call relies on mc being set there. Each
 * play method builds a symbol name from an action, an optional dial or direction, and lev, then
 * restarts the clip at frame 1. enterFarme runs the per-frame callback and fires
 * finishGridAnCallback when a clip ends or when a looping clip wraps back to frame 1. playAudio
 * plays the owner's attack sound.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.events;
using Database;

public class SRole : MonoBehaviour {
	
	public MovieClipBehaviour _movieClip;
	
	public MovieClipBehaviour	movieclip{
		// The component is looked up once and cached in _movieClip.
		get{
			if(_movieClip==null){
				_movieClip= GetComponent<MovieClipBehaviour>();
			}
			return _movieClip; 
		}
	}


	private pumpkin.display.MovieClip mc;
	
	/// <summary>
	/// The lev.
	/// </summary>
	public int lev=0;
	
	/// <summary>
	/// The finish grid an callback.
	/// </summary>
	private CallbackNoneParam	finishGridAnCallback;
	
	/// <summary>
	/// The each frame callback.
	/// </summary>
	private CallbackNoneParam eachFrameCallback;
	public State state;
	/// <summary>
	/// 房屋兵种
	/// </summary>
	private SMapUnit mapUnit;
	/// <summary>
	/// 是否加载swf完成
	/// </summary>
	private bool isFinishLoadSwf = false;
	/// <summary>
	/// 动作最后一帧
	/// </summary>
	private bool isLastFrame = false;

	
	/// <summary>
	/// Init the specified level, callbacks and map unit.
	/// </summary>
	public void init(int lev,CallbackNoneParam frameCallback,CallbackNoneParam finishGridAnCallback,  SMapUnit mapUnit, bool isBuilding = true)
	{
		
		this.lev = lev;
		this.eachFrameCallback=frameCallback;
		this.finishGridAnCallback=finishGridAnCallback;
		string swfName = string.Empty;
		//设置默认为房屋SWF
		if (mapUnit is SBuilding && isBuilding) {
			SBuilding sb = (SBuilding)mapUnit;
			swfName = sb.stBuilding.building().Name;
		}
		bool isWwwMovie = !string.IsNullOrEmpty(swfName) && SWFResManager.isNeedLoad(swfName);//判断swf是否需要重网络下载
		if (isWwwMovie) {
			if (!isFinishLoadSwf) {
				// A downloaded SWF is read from persistentDataPath/SWF/buildings/<name>.swf.
				string swfPath = "file://" + Application.persistentDataPath + "/SWF/buildings/" + swfName + ".swf";
				pumpkin.display.WWWMovieClip wwwMovie = null;
				string symbolName = string.Empty;
				// The first symbol depends on the building type plus level; for example a gold
				// mine at lev 3 starts on "Work_3" and an unlisted building on "Idle_3".
				if(mapUnit is SElixir_Pump || mapUnit is SGold_Mine){
					symbolName = "Work_";
				}else if(mapUnit is SElixir_Storage || mapUnit is SGold_Storage){
					symbolName = "percent10_";
				}else{
					symbolName = "Idle_";
				}
				symbolName = symbolName + lev;
				wwwMovie = new pumpkin.display.WWWMovieClip(swfPath, symbolName);
				if (wwwMovie != null) {
					//把swf加载到展示容器中
					movieclip.stage.addChild(wwwMovie);
					mc = wwwMovie;
					//给事件添加回掉函数
					wwwMovie.addEventListener(pumpkin.events.ErrorEvent.ERROR, delegate(pumpkin.events.CEvent e) {
						return;
					});
					
					wwwMovie.addEventListener(pumpkin.events.CEvent.COMPLETE, delegate(pumpkin.events.CEvent e) {
						// isFinishLoadSwf is set when loading completes, and init skips building a
						// second WWW clip once it is true.
						isFinishLoadSwf = true;
						return;
					});
				}
			}
		} else {
			mc = movieclip.movieClip;
		}
		// mc must be set by here, so every path above assigns it before the frame listener is
		// added.
		mc.addEventListener(pumpkin.events.CEvent.ENTER_FRAME,enterFarme);
		if(mapUnit!=null)this.mapUnit = mapUnit;
	}
	/// <summary>
	/// Enters the farme.
	/// </summary>
	/// <param name="e">E.</param>
	private void enterFarme(pumpkin.events.CEvent e){
		if(eachFrameCallback!=null)
		{
			eachFrameCallback();
		}
		// A looping clip only marks its last frame here, and the callback fires when it wraps to
		// frame 1; a non-looping clip fires while it is on its last frame.
		if(mc.currentFrame==mc.totalFrames)
		{
			if (mc.looping) {
				isLastFrame = true;
			} else if(finishGridAnCallback!=null) {
				finishGridAnCallback();
			}
		}
		//从最后一帧播放到第一针的时候激发回调方法.
		if(mc.currentFrame == 1 && isLastFrame) {
			isLastFrame = false;
			if(finishGridAnCallback!=null) {
				finishGridAnCallback();
			}
		}
	}
	/// <summary>
	/// Play the specified name.
	/// </summary>
	public void play(string name)
	{
		try{
			
			// Errors from a missing symbol are logged rather than thrown, so a bad name leaves the
			// clip as it was.
			mc.setSymbolName(name);
			mc.gotoAndPlay(1);
		}catch(System.Exception e){
			Debug.LogError(e);
		}
	}
	/// <summary>
	/// stop.
	/// </summary>
	public void stop()
	{
		
		state=State.Stop;
		mc.stop();
		mc.currentFrame = 0;
	}
	
	/// <summary>
	/// 播放work动作.
	/// </summary>
	public void work()
	{
		state=State.Work;
		string name="Work_"+lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}
	/// <summary>
	/// 播放待机动作.
	/// </summary>
	public void show()
	{
		playAudio ();
		string name="Work_"+lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = false;
		mc.looping = false;
		play(name);
	}

	/// <summary>
	/// storage the specified name.
	/// </summary>
	public void storage(string name)
	{
		state=State.ldle;
		name=name+"_"+lev;
		play(name);
	}

	/// <summary>
	/// food动作.
	/// </summary>
	public void half()
	{
		state=State.Work;
		string name="Half_"+lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}
	
	/// <summary>
	/// food动作.
	/// </summary>
	public void full()
	{
		state=State.Work;
		string name="Full_"+lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}
	
	
	/// <summary>
	/// ldle the specified dial.
	/// </summary>
	/// <param name="dial">Dial.</param>
	public void ldle(int dial)
	{
		state=State.ldle;
		// Facing idle symbol; for example dial 4 at lev 2 plays "Idle_4_2".
		string name="Idle_"+dial+"_"+lev;
		play(name);
	}
	
	
	/// <summary>
	/// 播放待机动作.
	/// </summary>
	public void ldle()
	{
		state=State.ldle;
		string name="Idle_"+lev;
		play(name);
	}

	/// <summary>
	/// 播放待机动作.
	/// </summary>
	public void trapldle()
	{
		state=State.ldle;
		string name="Idle_1";
		play(name);
	}


	/// <summary>
	/// 角色任意播放动作.
	/// </summary>
	/// <param name="_dir">方向</param>
	/// <param name="_action">动作</param>
	public void playAction(Utl.Direction _dir,ERole.Action _action){
		// A level of 0 or less plays nothing.
		if(lev<=0)return;
		string _d=string.Empty;
		int score=1;
		// Only right-facing art exists; left directions use the same base name and mirror the
		// sprite through score.
		switch(_dir){
		case Utl.Direction.left:
			score=-1;
			_d="Right";
			break;
		case Utl.Direction.right:
			score=1;
			_d="Right";
			break;		
		case Utl.Direction.leftBack:
			score=-1;
			_d="RightDown";
			break;
		case Utl.Direction.rightBack:
			score=1;
			_d="RightDown";
			break;		
		case Utl.Direction.leftForward:
			score=-1;
			_d="RightUp";
			break;
		case Utl.Direction.rightForward:
			score=1;
			_d="RightUp";
			break;
		default:
			score=1;
			_d="Right";
			break;
		}
		
		
		switch(_action){
		case ERole.Action.attack:
			playAudio();
			_d+="Attack_1";
			break;
		case ERole.Action.cheer:
			_d+="Cheer";
			break;
		case ERole.Action.idle:
			state=State.ldle;
			_d+="Idle";
			break;	
		case ERole.Action.jump:
			_d+="Jump";
			break;	
		case ERole.Action.run:
			_d+="Run";
			break;
		case ERole.Action.trap:
			_d+="Trap";
			break;
		
		}

		
		// For example leftBack with run at lev 2 plays "RightDownRun_2", and score -1 rotates the
		// sprite 180 degrees about y.
		_d+="_"+lev;

		movieclip.loop = true;
		mc.looping = true;
		mc.setSymbolName(_d);
		mc.gotoAndPlay(1);
		if(score==1){
			transform.localEulerAngles=new Vector3(0,0,0);
		}else{
			transform.localEulerAngles=new Vector3(0,180,0);
		}
	}

	/// <summary>
	/// 播放战斗动作.
	/// </summary>
	public void attack()
	{
		playAudio();
		string name="Idle_1";
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}
	
	/// <summary>
	/// 播放战斗动作.
	/// </summary>
	public void trapAttack()
	{
		playAudio ();
		string name="Attack_1";
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}
	/// <summary>
	/// Attack the specified dial.
	/// </summary>
	/// <param name="dial">Dial.</param>
	public void attack(int dial)
	{
		playAudio();
		string name="Attack_"+dial+"_"+lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void playAudio() {
		// state is set to Attack whenever a sound is requested, including from show and attack.
		state=State.Attack;
		Effect effect  = null; //定义音效
		//判断请求音效的来源类型
		if (mapUnit is SBuilding) {
			SBuilding sb = (SBuilding)mapUnit;
			effect = data.DEffects.getByName(sb.stBuilding.building().AttackEffect);
		}
		// A trap's effect is looked up after a building's, so a trap's sound wins.
		if (mapUnit is STrap) {
			STrap st = (STrap)mapUnit;
			effect = data.DEffects.getByName(st.stTrap.trap().Effect);
		}
		//根据音效名进行播放
		if(effect!=null)FPublic.playSound2(effect.Sound);
	}

	/// <summary>
	/// Animation state recorded by the play methods.
	/// </summary>
	public enum State {
		Work,
		Attack,
		ldle,
		Stop,
		Sleep
	}
}
