/*
 * Runs a barrack's placement, its training timer and the progress display above it. initLocalData
 * must run first, because it builds the data entities the timer reads. initTrainingCharateInvoke
 * then starts trainingCharateInvoke once a second; each tick redraws the bar from elapsed time, or
 * finishes the front queue item through finishedTrainCharate into sendTroops2. sendTroops2 puts
 * the new unit in a troop housing and tracks it by its index in STown.characters.
 * cancelTrainingCharateInvoke stops the timer and hides the display.
 */
using UnityEngine;
using System.Collections;

public class SBarrack : SBuilding
{
    public IconPanel icon;

    //升级前基本信息及一些临时数据
    public UISubstanceDataEntity _uide;

    //兵种信息
    public UIArmsDataEntity _uade;

    private bool _isShowSBarUI = false;

    //training
    public GameObject luminousEfficiency;

    /// <summary>
    /// This flag is true while the repeating tick is scheduled; it blocks a second InvokeRepeating
    /// and lets cancel act only once.
    /// </summary>
    private bool _isHasTimer = false;
    private CallbackWithParam _execUIFun;
    private System.Object _parUi;

	public SBarrack(){
		
	}

    public void initLocalPosition()
    {
		// Unsaved barracks are stacked by tiled._num. Saved ones lose their construction pieces
		// and have their prompt and speed-up effects hidden.
		if(initXY==Vector3.zero){
			int z = 777 - (this.tiled._num*21);
			this.transform.localPosition = new Vector3 (0, z, 0);
		}else{
            sfWorker = null;
			//mainPanel
			if(mainPanel!=null){
				NGUITools.SetActive(mainPanel.gameObject,true);
			}
			//promptPanel
			if(promptPanel!=null){
				NGUITools.SetActive(promptPanel.gameObject,false);
			}
			//accelerationEffects
			if(accelerationEffects!=null){
				NGUITools.SetActive(accelerationEffects.gameObject,false);
			}
			//shadow 
			if(shadowSprite!=null){
			   NGUITools.SetActive(shadowSprite.gameObject,true);
			}
			//slider
			if(slider!=null){
				NGUITools.SetActive(slider.gameObject,true);
			}
			// fence
			Transform t = transform.Find ("Fence_const");
			if(t!=null){
			      GameObject.Destroy(t.gameObject);
			}
			// obstacle
			if(Obstacle!=null){
				NGUITools.SetActive(Obstacle,true);
			}
			if(ruinsSprite!=null){
				NGUITools.SetActive(ruinsSprite.gameObject,false);
			}
			this.transform.localPosition  = initXY;
			isClick = true ;
			isDrag = true ;
		}
		NGUITools.SetActive (this.gameObject, true);
		mapXY = Vector2.zero;
    }

    public bool isShowSBarUI
    {
        get { return this._isShowSBarUI; }
        set { this._isShowSBarUI = value; }
    }

    public bool isHasTimer
    {
        get { return this._isHasTimer; }
        set { this._isHasTimer = value; }
    }

    public CallbackWithParam execUIFun
    {
        get { return this._execUIFun; }
        set { this._execUIFun = value; }
    }

    public System.Object parUi
    {
        get { return this._parUi; }
        set { this._parUi = value; }
    }




    public void initLocalData()
    {
        this._uide = new UISubstanceDataEntity();
        this._uide.sfObject = this;

        this._uade = new UIArmsDataEntity();
        this._uade.curDT = UIDataUtil.DataType.Army;
        this._uade.StCF = StorageStruct.my.getStCFByStbId(_uide.stbEnt.id);
    }

    public void sendTroops2(string name, int lvl)
    {
        Database.Character cs = data.DCharacters.getByNameAndLvl(name, lvl);

        STroop_Housing sth = null;
        if (cs != null)
        {
            // The housing must have room for this unit's space; a null result skips the placement
            // entirely.
            sth = STown.updateTroopHousings(cs.HousingSpace);
        }
        if (sth != null)
        {
            // countIDs maps a character ID to an ArrayList of indices into STown.characters; an ID
            // without a list starts with an empty one.
            object countObj = sth.countIDs[cs.ID];
            ArrayList countValue = new ArrayList();
            if (countObj != null)
            {
                countValue = (ArrayList)countObj;
            }
            int deleteCharacterInex = 0;
            // At capacity, one unit is evicted from the ID with the longest list (the first one
            // found on ties), at a random position in that list. For example, with {A:[0,3],
            // B:[1]}, index 0 or 3 of A is pooled and hidden.
            if (sth.count >= GLVar.troopHousingMaxCount) //千万不要改static field
            {
                ArrayList cValue = new ArrayList();
                object cKey = null;
                foreach (DictionaryEntry de in sth.countIDs)
                {
                    ArrayList cValue2 = (ArrayList)de.Value;//STown'character[int] count

                    if (cValue2 != null && cValue2.Count > cValue.Count)
                    {
                        cKey = de.Key;//character ID
                        cValue = cValue2;
                    }
                }
                deleteCharacterInex = Toolkit.NumEx.NextInt(cValue.Count);
                deleteCharacterInex = (int)cValue[deleteCharacterInex];

                // The evicted object stays in STown.characters, so the indices stored in countIDs
                // keep pointing at the same slots.
                SFCharacter deleteCharacter = (SFCharacter)STown.characters[deleteCharacterInex];
                if (deleteCharacter != null)
                {
                    if (cKey != null)
                    {
                        cValue.Remove(deleteCharacterInex); //索引值 
                        sth.countIDs[cKey] = cValue;
                    }
                    CharacterPool.returnObj(deleteCharacter);
                    NGUITools.SetActive(deleteCharacter.gameObject, false);
                }
            }

            // ArrayList.Add returns the new slot's index, and that index is what countIDs stores.
            // The count only grows below the cap, so after an eviction it stays at the maximum.
            deleteCharacterInex = STown.characters.Add(FPublic.deployCharacter(name, lvl, door.transform.position, null, null, -1, sth));
            countValue.Add(deleteCharacterInex);
            sth.countIDs[cs.ID] = countValue;
            if (sth.count < GLVar.troopHousingMaxCount) sth.count++;
        }

        //task 驱动
        UserTask.driveTask(UserTask.CREATESOLDIER, cs.GID.ToString(), 1);
    }

    public void playFinishAudio()
    {
        Database.Effect ef = data.DEffects.getByName("TrainingFinished");
        if (ef != null) FPublic.playSound2(ef.Sound);
    }

    //回调
    public void finishedTrainCharate(System.Object o)
    {
        //参数 Database.Character
        Database.Character cs = (Database.Character)o;
        this.sendTroops2(cs.Name, cs.Lvl);
    }

    /**
     * execFun = new CallbackWithParam(barrack_ui_training);
     * params = uide
     */
    public void initTrainingCharateInvoke(CallbackWithParam execFun = null, System.Object param = null)
    {
        // With no factory data or an empty queue nothing starts. If the front item would not fit
        // in housing, any running timer is stopped instead.
        if (this._uade.StCF == null || this._uade.StCF.items.Count <= 0)
        {
            return;
        }
        this._uade.curStCFItem = (StCharacterFactoryItem)this._uade.StCF.items[0];
        if (this.isCanTraining() == false)
        {
            this.cancelTrainingCharateInvoke();
            return;
        }
        execUIFun = execFun;
        parUi = param;
        // The callback and parameter are replaced on every call, but the timer starts only once:
        // immediately, then every second.
        if (!this.isHasTimer)
        {
            InvokeRepeating("trainingCharateInvoke", 0, 1f);
            this.isHasTimer = true;
        }
    }

    private bool isCanTraining()
    {
        // Training fits only if total space covers current use plus this unit. For example, with
        // total 20 and used 15, a unit of 5 passes (20 >= 20) and a unit of 6 fails.
        int allSpace = StorageStruct.my.getTroopHouseAllSpace();
        int usedSpace = StorageStruct.my.getOwnCharacetersSpace();
        usedSpace += _uade.Army.HousingSpace;
        return (allSpace >= usedSpace);
    }

    private void trainingCharateInvoke()
    {
        // These checks run again on every tick, so an emptied queue or full housing stops the
        // timer and hides the bar.
        if (_uade.StCF == null || _uade.StCF.items.Count <= 0 || isCanTraining() == false)
        {
            this.cancelTrainingCharateInvoke();
            return;
        }
        this._uade.curStCFItem = (StCharacterFactoryItem)this._uade.StCF.items[0];
        long sdl = Toolkit.DateEx.newDateLong(); //当前时间长整型 
        long cd = this._uade.StCF.cooldown; //item 开始时间
        long dl = sdl - cd; //已经训练时间

        // TrainingTime is scaled by 1000 to the timestamp difference's scale, then divided by the
        // speed multiple in long arithmetic. For example, TrainingTime 20 at multiple 2 needs
        // 10000; with 4000 elapsed, 6000 remains and the bar shows 0.4.
        long num = (long)this._uade.Army.TrainingTime * 1000 / this._uide.getSpeedMultiple(); //完成item需要时间
        long resSdl = num - dl;
        string timeStr = string.Empty;
        string name = string.Empty;
        // Once the remaining time goes negative, the item is finished and the sound plays; later
        // ticks work on whatever is then at items[0].
        if (resSdl >= 0)
        {
            timeStr = UIDataUtil.getTimeStrMS(resSdl, false);
            float f = (float)dl / (float)num;
            name = UIDataUtil.getArmyImgStr(this._uade.Army.Name);
            this.setBarrackState(name,timeStr, f);
        }
        else
        {
            //finished
            this._uade.finishedBuildNewArmy(new CallbackWithParam(finishedTrainCharate));
            this.playFinishAudio();
        }
        {
            // The callback runs on every tick, finished or not, but only while the barrack UI is
            // shown and a callback was given.
            if (this.isShowSBarUI && this._execUIFun != null)
                this._execUIFun(this._parUi);
        }
    }

    public void cancelTrainingCharateInvoke()
    {
        // The method only acts while the timer is running, so repeated calls do nothing.
        if (this.isHasTimer)
        {
            CancelInvoke("trainingCharateInvoke");
            this.hideBarrackState();
            this.isHasTimer = false;
        }
		
	
    }

    //ui state
    /// <summary>
    /// setBarrackState
    /// </summary>
    /// <param name="name"></param>
    /// <param name="time"></param>
    /// <param name="f">[0,1]</param>
    public void setBarrackState(string name, string time, float f)
    {
        // The labels return to their base positions, undoing the 30-unit drop applied by
        // hideBarrackState.
        lvlLabel.transform.localPosition = lvlXY;
        nameLabel.transform.localPosition = nameXY;
        if (icon != null)
            icon.show(name);
        if (timeLabel != null)
        {
            timeLabel.text = time;
            NGUITools.SetActive(timeLabel.gameObject, true);
        }
        if (luminousEfficiency != null)
            NGUITools.SetActive(this.luminousEfficiency, true);

        if (slider != null)
        {
            NGUITools.SetActive(slider.gameObject, true);
            this._setSchedule(f);
        }
        if (promptPanel != null)
        {
        }
    }

    /// <summary>
    /// hideBarrackState
    /// </summary>
    public void hideBarrackState()
    {
        if (icon != null)
            icon.hide();
        if (this.timeLabel != null)
        {
            NGUITools.SetActive(timeLabel.gameObject, false);
        }
        if (this.luminousEfficiency != null)
            NGUITools.SetActive(this.luminousEfficiency, false);

        if (slider != null)
        {
            NGUITools.SetActive(slider.gameObject, false);
        }
        if (this.promptPanel != null)
        {            
        }
        lvlLabel.transform.localPosition = lvlXY - new Vector3(0, 30, 0);
        nameLabel.transform.localPosition = nameXY - new Vector3(0, 30, 0);
    }

    //上次加速效果
    public void isAccelerationEffects()
    {

        if (this.accelerationEffects != null && this.stBuilding != null)
        {

            StCharacterFactory scf =STown.stUser.getStCFByStbId(this.stBuilding.id);
            if (scf != null)
            {
                long sdl = Toolkit.DateEx.newDateLong();
                long sendTime = scf.speedEnd;//加速结束时间
                long resSdl = sendTime - sdl;
                // The effect shows only while speedEnd lies ahead. resSdl / 1000 is long integer
                // division, so a remainder of 2500 hides it after 2 whole seconds.
                if (resSdl > 0)
                {
                    NGUITools.SetActive(this.accelerationEffects.gameObject, true);
                    Invoke("endAccelerationEffects", resSdl / 1000);
                }
            }
        }
    }

    public void endAccelerationEffects()
    {
        if (this.accelerationEffects != null)
        {
            NGUITools.SetActive(this.accelerationEffects.gameObject, false);
        }
    }



}
