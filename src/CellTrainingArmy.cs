/*
 * Shows one queued troop or spell in the training queue with its count and remaining time.
 * initView fixes the cell's placement, stores the callbacks and fills the labels from uade. The
 * owner is expected to call changeTime repeatedly, and it returns true once the training time has
 * passed. Holding a troop slot repeats invokeReduce, which calls the press callback or clickThis.
 * isOnPress then skips the reduce callback once after a hold.
 */
using UnityEngine;
using data;
using Toolkit;

public class CellTrainingArmy : UIEventListener {

	public UISprite armySpr;
	public UISlider timeBar;
	public UILabel numLab;
	public UILabel timeLab;

	/// <summary>
	/// When set, its speed multiple divides the training time.
	/// </summary>
	public UISubstanceDataEntity uide; //加速计算总时间

	public UIArmsDataEntity uade = new UIArmsDataEntity();

	private	CallbackWithParam ExceFunWhenReduce;
	private	CallbackWithParam ExceFunOnPress;
	private CallbackWithParam ExceFunOnRelease;
	//是否正在训练
	private	bool isTraining;
	private bool isOnPress = false;

	//开始时间 进行时间 训练所需时间 加速后减少时间
	private	long begtime = 0L;
	private	long nowtime = 0L;
	private long needtime = 0L;
	private long bndiff = 0L;

	//点击时间回调
	void OnClick()
	{
		//不处理
	}

	public long begTime
	{
		set
		{
			this.begtime = value;
		}
		get
		{
			return this.begtime;
		}
	}

	void OnDisable()
	{
		isOnPress = false;
		base.CancelInvoke("invokeReduce");
	}
	
	public void initView(bool isCan,
	                       CallbackWithParam cb,
	                       CallbackWithParam pressFun = null,
	                       CallbackWithParam releaseFun = null)
	{
		Vector3 vec3 = base.gameObject.transform.localPosition;
		vec3.z = 3;
		base.gameObject.transform.localPosition = vec3;

		Quaternion quat4 = base.gameObject.transform.localRotation;
		quat4.y = 180;
		base.gameObject.transform.localRotation = quat4;
				
		//实现队列
		ExceFunWhenReduce = cb;
		ExceFunOnPress = pressFun;
		ExceFunOnRelease = releaseFun;
		this.isTraining = isCan;
		
		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			initCharacterView();
			break;
		case UIDataUtil.DataType.Magic:
			initSpellView();
			break;
		default:
			break;
		}
	}

	void setViewState(bool bo)
	{
		timeBar.gameObject.SetActive(bo);
		timeLab.gameObject.SetActive(true);
	}

	//实现队列
	void initCharacterView()
	{
		if(uade.curStCFItem != null)
		{
			setViewState(this.isTraining);
			numLab.text = uade.curStCFItem.num+"x";
			if (this.isTraining) {
				//只有一个时暂停,多个只删除第一个有暂停
				changeTime ();
			} else {
				// When the queue is not training, only the first queue item shows the stopped text
				// and the rest hide the time; items needs at least one entry.
				if(uade.curStCFItem == (StCharacterFactoryItem)(uade.StCF.items[0]))
				{
					timeLab.text = DTexts.getStrByTid("TID_TRAINING_SLOT_STOPPED");
				}else{
					timeLab.gameObject.SetActive(false);		
				}
			}
			UIDataUtil.setArmyImgView (armySpr, uade.Army.Name, 100, 100);
		}
	}

	//实现队列
	void initSpellView()
	{
		if(uade.StSFItem != null)
		{
			setViewState(this.isTraining);
			numLab.text = uade.StSFItem.num+"x";
			if (this.isTraining) {
				//只有一个时暂停,多个只删除第一个有暂停
				changeTime ();
			} else {
				if(uade.StSFItem == (StSpellFactory)(uade.StSF.items[0]))
				{
					timeLab.text = DTexts.getStrByTid("TID_TRAINING_SLOT_STOPPED");
				}else{
					timeLab.gameObject.SetActive(false);		
				}
			}
			UIDataUtil.setArmyImgView(armySpr, uade.SpellOne.Name, 100, 100);
		}
	}
	
	//实现队列
	//改变时间
	public bool changeTime()
	{
		bool isF = false;
		if(isTraining)
		{
			string s = string.Empty;
			//总数量 1x
			switch(uade.curDT)
			{
			case UIDataUtil.DataType.Army:
				s = uade.curStCFItem.num + "x";
				needtime = uade.Army.TrainingTime*1000L;
				break;
			case UIDataUtil.DataType.Magic:
				s = uade.StSFItem.num + "x";
				needtime = uade.SpellOne.TrainingTime*1000L;
				break;
			default:
				needtime = 0;
				break;
			}

			if(uide != null)
			{
				// Integer division: a 30 s troop gives 30000 ms, and a multiple of 2 makes that
				// 15000.
				needtime = needtime/(uide.getSpeedMultiple());
			}

			numLab.text = s;
			
			nowtime = DateEx.newDateLong(false);
			// Example: needtime 15000 started 10000 ms ago gives lastT 5000, so the label shows 5
			// s and the bar sits at 10000/15000, about 0.67.
			bndiff = nowtime - begTime;
			long lastT = needtime - bndiff;
			if(lastT > 0)
			{
				timeLab.text = UIDataUtil.getTimeStrMS(lastT, false);
				timeBar.sliderValue = (float)bndiff/(float)needtime;
			}else{
				// Once time is up, the label and bar are left as they were and the caller gets
				// true.
				isF = true;
			}
		}
		return isF;
	}

	void releaseThis()
	{
		exceReleaseFun();
	}

	void exceReleaseFun()
	{
		base.CancelInvoke("invokeReduce");
		if(ExceFunOnRelease != null)
		{
			ExceFunOnRelease(this);
		}
	}

	int getCurNum()
	{
		int lNum = 0;
		switch(uade.curDT)
		{
		case UIDataUtil.DataType.Army:
			lNum = uade.curStCFItem.num;
			break;
		case UIDataUtil.DataType.Magic:
			lNum = uade.StSFItem.num;
			break;
		default:
			break;
		}
		return lNum;
	}

	//按住按钮,计时器
	void pressThis()
	{
		int lNum = getCurNum ();
		base.CancelInvoke("invokeReduce");
		// Only troops with a count above 0 repeat: after 0.3 s, then every 0.1 s.
		if(lNum>0 && uade.curDT == UIDataUtil.DataType.Army){
			base.InvokeRepeating("invokeReduce", 0.3f, 0.1f);
		}
	}

	void invokeReduce()
	{
		// The timer stops itself when the count reaches 0.
		if(getCurNum() > 0)
		{
			if(ExceFunOnPress != null)
			{
				ExceFunOnPress(this);
				isOnPress = true;
			}else{
				clickThis();
			}
		}else{
			base.CancelInvoke("invokeReduce");
		}
		
	}
	
	void clickThis()
	{
		// After a hold, isOnPress skips one reduce call, the one for the click that ends the hold,
		// and then clears itself.
		if(ExceFunWhenReduce != null && !isOnPress)
		{
			ExceFunWhenReduce(uade);
		}
		isOnPress = false;
	}
}
