/*
 * Runs a spell forge building: placement on the map, a once-a-second brewing timer, and the
 * progress display over the building. initSpellForgeData must run first to create _uade with a
 * SpellForgeFactory and _uide tied to this forge. initMakingSpellInvoke then starts
 * makingSpellInvoke once. Each tick that method works out the time left for the first queued spell
 * from StSF.cooldown, and either updates the icon, label and slider or completes the spell. When
 * the queue is empty the timer stops and cancelMakingSpellInvoke hides the display, while
 * exceUIFun and paramUI let an open panel refresh on each tick.
 */
using UnityEngine;
using UICamera = UICameraEx;
public class SSpell_Forge : SBuilding {
	public UISubstanceDataEntity _uide;
	public UIArmsDataEntity      _uade;
	public IconPanel             icon;
    public MovieClipBehaviour    movie;
	/// <summary>
	/// 初始化位置
	/// </summary>
	public void initLocalPosition (){
		if (initXY==Vector3.zero) {
			// A unit with no saved position is stacked by tile size; for example _num 2 gives y =
			// 777 - 42 = 735.
			int y=777-tiled._num*21;
			transform.localPosition=new Vector3(0,y,0);
		} else {
			// A saved position brings back the placed look, with the acceleration and prompt
			// panels hidden and any fence removed.
			sfWorker=null;
			if(mainPanel!=null)NGUITools.SetActive(mainPanel.gameObject, true);
			if(accelerationEffects!=null)NGUITools.SetActive(accelerationEffects.gameObject, false);
			if(promptPanel!=null)NGUITools.SetActive(promptPanel.gameObject, false);
			if(shadowSprite!=null)NGUITools.SetActive(shadowSprite.gameObject, true);
			if(slider!=null)NGUITools.SetActive(slider.gameObject, true);
			Transform fence_const=transform.Find("Fence_const");
			if(fence_const!=null)Destroy(fence_const.gameObject);
			if(Obstacle!=null)NGUITools.SetActive(Obstacle, true);
			if(ruinsSprite!=null)NGUITools.SetActive(ruinsSprite.gameObject, false);
			
			transform.localPosition=initXY;
			
			isClick=true;
			isDrag=true;
		}
		
		NGUITools.SetActive(gameObject,true);
		
		mapXY=Vector2.zero;
	}
	/// <summary>
	/// 回调函数
	/// </summary>
	/// <value>The exce UIF un.</value>
	public CallbackWithParam                                     exceUIFun{
		get{return _exceUIFun;}
		set{_exceUIFun=value;}
	}
	/// <summary>
	/// Panel callback that makingSpellInvoke calls while isShowUI is true.
	/// </summary>
	private CallbackWithParam										_exceUIFun;
	
	public object												paramUI{
		get{return _paramUI;}
		set{_paramUI=value;}
	}
	private object												_paramUI;
	
	/// <summary>
	/// 是否显示
	/// </summary>
	/// <value><c>true</c> if this instance is show user interface; otherwise, <c>false</c>.</value>
	public bool                                                 isShowUI{
		get{return _isShowUI;}
		set{_isShowUI=value;}
	}
	private bool												_isShowUI=false;
	/// <summary>
	/// 是否开启进度条
	/// </summary>
	public bool													isHasTimer{
		get{return _isHasTimer;}
		set{_isHasTimer=value;}
	}
	/// <summary>
	/// Guards against starting a second repeating makingSpellInvoke.
	/// </summary>
	private bool												_isHasTimer=false;
	

	public void initSpellForgeData() {
		_uade = new UIArmsDataEntity();
		_uade.StSF = new SpellForgeFactory();
		_uade.curDT = UIDataUtil.DataType.Magic;
		_uide = new UISubstanceDataEntity();
		_uide.sfObject = this;
	}
	public void initMakingSpellInvoke(CallbackWithParam execFun = null, object param = null){
		// Nothing starts without forge data and at least one queued item.
		if (_uade == null  || _uade.StSF == null || _uade.StSF.items.Count == 0) {
			return;
		}
		_uade.StSFItem=(StSpellFactory)_uade.StSF.items[0];
		exceUIFun = execFun;
		paramUI = param;
		if(!isHasTimer){
			// The first tick runs at once, then once a second.
			InvokeRepeating("makingSpellInvoke",0.0f,1.0f);
			isHasTimer = true;
		}
	}
	private void makingSpellInvoke(){
		//如果没有生产中的魔法就停止刷新
		if(_uade.StSF == null || _uade.StSF.items.Count == 0){
			cancelMakingSpellInvoke();
			return;
		}
		_uade.StSFItem=(StSpellFactory)_uade.StSF.items[0];
		long nowTime   = Toolkit.DateEx.newDateLong();
		// StSF.cooldown is used as the start time in milliseconds, so elapsed time is now minus
		// it.
		long beginTime = _uade.StSF.cooldown;
		long bigout    = nowTime - beginTime;

		// For example TrainingTime 600 with speed multiple 2 gives 300000 ms; 120000 ms elapsed
		// leaves 180000 and the bar at 0.4.
		long totalTime = _uade.SpellOne.TrainingTime*1000/_uide.getSpeedMultiple();
		long countDown = totalTime - bigout;
		if (countDown >= 0) {
			string armyTime = UIDataUtil.getTimeStrMS(countDown);
			float f         = (float)bigout/(float)totalTime;
			string imgStr   = UIDataUtil.getArmyImgStr(_uade.SpellOne.Name);
			setBarrackState(imgStr,armyTime,f);

		} else { //做兵部分
			// A negative countdown means the spell is done, and finishedBuildNewArmy completes it.
			_uade.finishedBuildNewArmy(null);
		}
		if (isShowUI && exceUIFun != null) {
			// A finished spell changes what may be brewed: true has the panel redraw its middle.
			exceUIFun(countDown < 0 ? (object)true : paramUI);
		}
	}
	public void cancelMakingSpellInvoke(){
		if(isHasTimer){
			CancelInvoke("makingSpellInvoke");
			hideBarrackState();
			isHasTimer = false;
		}
	}
	/// <summary>
	/// 显示做兵状态.
	/// </summary>
	public void setBarrackState(string name,string time,float f){
		
		// Labels sit at their base positions while brewing; hideBarrackState moves them 30 units
		// down.
		lvlLabel.transform.localPosition    = lvlXY ;
		nameLabel.transform.localPosition   = nameXY;
		if(icon!=null){
			icon.show(name);
		}
		
		if(timeLabel!=null){
			timeLabel.text=time;
			NGUITools.SetActive(timeLabel.gameObject, true);
		}
		if(slider!=null){
			NGUITools.SetActive(slider.gameObject, true);
			_setSchedule(f);
		}
        
		if(sRole!=null){
			sRole.work();
		}
        if (movie != null){
            NGUITools.SetActive(movie.gameObject,true);
            movie.movieClip.gotoAndPlay(1);
        }
        
	}
	/// <summary>
	/// 隐藏做兵状态.
	/// </summary>
	public void hideBarrackState(){
		if(icon!=null){
			icon.hide();
		}
		
		if(timeLabel!=null){
			NGUITools.SetActive(timeLabel.gameObject, false);
		}
		if(slider!=null){
			NGUITools.SetActive(slider.gameObject, false);
		}
        
		if(sRole!=null){
			sRole.ldle();
		}
        if (movie != null){
            NGUITools.SetActive(movie.gameObject,false);
            movie.movieClip.gotoAndStop(1);
        }
		lvlLabel.transform.localPosition    = lvlXY - new Vector3(0,30,0);
		nameLabel.transform.localPosition   = nameXY - new Vector3(0,30,0);
	}
    public void controlWater(){
        int _lev = lvl;
        Vector3 ps = Vector3.zero;
        // The movie's position depends on level; a level not listed leaves it at the origin.
        switch (_lev)
        {
            case 1:
            case 2:
                ps = new Vector3(3.093965f, 7.095238f, -5f);
                break;
            case 3:
                ps = new Vector3(2.732351f, 20.11477f, -5f);
                break;
            case 4:
                ps = new Vector3(2.732351f, 21.19985f, -5f);
                break;
            case 5:
                ps = new Vector3(1.647492f, 10.35195f, -5f);
                break;
            case 6:
                ps = new Vector3(1.647492f, 10.35195f, -5f);
                break;
        }
        movie.gameObject.transform.localPosition = ps;
    }
	public void isAccelerationEffects(){
		if(accelerationEffects != null){
			long currTime = Toolkit.DateEx.newDateLong();
			long endTime = STown.stUser.speedEnd;
			// speedEnd and the current time are in milliseconds; for example 2500 ms left hides
			// the effect after 2 seconds, since the long division drops the remainder.
			long timeInter = endTime - currTime;
			if(timeInter > 0){
				NGUITools.SetActive(accelerationEffects.gameObject, true);
				Invoke("endAccelerationEffects",(timeInter/1000));
			}
		}
	}
	
	/// <summary>
	///结束加速效果
	/// </summary>
	public void endAccelerationEffects(){
		if(accelerationEffects != null)NGUITools.SetActive(accelerationEffects.gameObject, false);
	}
}
