/// <summary>
/// Holds what the UI knows about one selected town unit (building, deco, trap or obstacle) or one
/// shop item (shield, billing package or resource pack), and runs the player actions on it.
/// Assigning sfObject sets off a chain: setSFUnitValue picks the stored record for the unit's kind,
/// and that record's setter loads the database definition, the cost map, the progress state and the
/// boost type. The definition setter then sets curDT, so the entity assigned last decides the kind
/// the other methods switch on. Those methods build names, allowed operations and cancel or sell
/// texts from curDT and curDS. The action methods change StorageStruct.my, send Net.Client requests
/// and refresh the anchor panels.
/// </summary>
public class UISubstanceDataEntity
{
	// The values are data.DBuildings.FEATURE_*.
	public enum FunctionType { info, cancel, upgrade, boost, trainTroops, research, collect, sell, finishNow, requestTroops, clan, remove, wallCanSelect, wallRotate, clanMail }

	/// <summary>
	/// Kind of object held; every entity setter overwrites it, and the shop-item setters reset it
	/// to None.
	/// </summary>
	UIDataUtil.DataType curdt = UIDataUtil.DataType.None;
	
	/// <summary>
	/// Progress state; only the stbEnt and stoEnt setters change it, so decos and traps keep
	/// whatever it held before.
	/// </summary>
	UIDataUtil.DataState curds = UIDataUtil.DataState.Normal;
	
	/// <summary>
	/// Boost category; only the stbEnt setter assigns it, and None makes clickBoost return without
	/// doing anything.
	/// </summary>
	UIDataUtil.SpeedUpType _speedUT = UIDataUtil.SpeedUpType.None;
	
	/// <summary>
	/// Cost table from UIDataUtil.getNeedMap; getDiamondsByRes reads its "needType" and "remain"
	/// keys.
	/// </summary>
	System.Collections.Hashtable nedMap = null;
	
	/// <summary>
	/// When set on a wall in normal mode, getAllowOperateByObject replaces the whole operation list
	/// with a single entry.
	/// </summary>
	bool _isSelectedWall = false;
	
	/// <summary>
	/// Returns the isNew flag of the record that matches curDT. Obstacles, shop items and missing
	/// records give false.
	/// </summary>
	public bool isAddNewSFUnit()
	{
		bool result = false;
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				if (this.stbEnt != null) {
					result = this.stbEnt.isNew;
				}
				break;
			case UIDataUtil.DataType.Deco:
				if (this.stdEnt != null) {
					result = this.stdEnt.isNew;
				}
				break;
			case UIDataUtil.DataType.Trap:
				if (this.sttEnt != null) {
					result = this.sttEnt.isNew;
				}
				break;
		}
		// In fight mode the result is always false, whatever the record says.
		if (GLVar.currMode == GLVar.Mode.fight)
		{
			result = false;
		}
		return result;
	}
	
	public bool isChoosing()
	{
		// A null unit never counts as chosen, even when GLVar.selectedUnit is also null.
		return this.sfObject != null && this.sfObject == GLVar.selectedUnit;
	}
	
	public UIDataUtil.DataType curDT
	{
		get
		{
			return this.curdt;
		}
		set
		{
			this.curdt = value;
		}
	}
	
	public UIDataUtil.DataState curDS
	{
		get
		{
			return this.curds;
		}
		set
		{
			this.curds = value;
		}
	}
	
	public UIDataUtil.SpeedUpType speedUT
	{
		get
		{
			return this._speedUT;
		}
		set
		{
			this._speedUT = value;
		}
	}
	
	/// <summary>
	/// Filled automatically by each record setter; a direct assignment lasts only until the next
	/// record is set.
	/// </summary>
	public System.Collections.Hashtable needMap
	{
		get
		{
			return this.nedMap;
		}
		set
		{
			this.nedMap = value;
		}
	}
	
	public bool isSelectedWall
	{
		get
		{
			return this._isSelectedWall;
		}
		set
		{
			this._isSelectedWall = value;
		}
	}
	
	SFUnit sobject = null;
	
	/// <summary>
	/// Assigning null clears only the unit; the records, definitions and states from before stay as
	/// they were.
	/// </summary>
	public SFUnit sfObject
	{
		get
		{
			return this.sobject;
		}
		set
		{
			// The field must be stored before setSFUnitValue runs, because that method reads
			// this.sobject.
			this.sobject = value;
			this.setSFUnitValue();
		}
	}
	
	StBuilding stbent = null;
	
	/// <summary>
	/// Resets curDS to Normal first. A null record keeps the earlier bEntity, needMap and speedUT.
	/// </summary>
	public StBuilding stbEnt
	{
		get
		{
			return this.stbent;
		}
		set
		{
			this.stbent = value;
			// Reset before the checks, so a record with a cooldown of 0 reads Normal. With a
			// cooldown of 120, a new record reads Construction and an existing one reads Upgrade.
			this.curDS = UIDataUtil.DataState.Normal;
			if (this.stbent != null)
			{
				// Going through bEntity also sets curDT to Building and loads nextLvlBent.
				this.bEntity = this.stbEnt.building();
				// For buildings the map holds the next level's build cost, not the current level's
				// cost.
				this.needMap = this.getNeedMap(this.stbent);
				if (this.stbent.cooldown > 0L)
				{
					if (this.stbent.isNew)
					{
						this.curDS = UIDataUtil.DataState.Construction;
					}
					else
					{
						this.curDS = UIDataUtil.DataState.Upgrade;
					}
				}
				// Gold mines and elixir collectors share the Resource type; any other id gets
				// None, which turns off boosting.
				switch (this.stbent.buildingId)
				{
					case (int)EBuildingType.SpellForgeBuilding:
						this.speedUT = UIDataUtil.SpeedUpType.Magic;
						break;
					case (int)EBuildingType.TrainingBarrackBuilding:
						this.speedUT = UIDataUtil.SpeedUpType.Army;
						break;
					case (int)EBuildingType.GoldMineBuilding:
					case (int)EBuildingType.ElixirCollectorBuilding:
						this.speedUT = UIDataUtil.SpeedUpType.Resource;
						break;
					default:
						this.speedUT = UIDataUtil.SpeedUpType.None;
						break;
				}
			}
		}
	}
	
	StDeco stdent = null;
	
	/// <summary>
	/// Unlike stbEnt, this leaves curDS unchanged. A null record leaves needMap and dEntity
	/// unchanged too.
	/// </summary>
	public StDeco stdEnt
	{
		get
		{
			return this.stdent;
		}
		set
		{
			this.stdent = value;
            if (this.stdent != null)
            {
                // Assigned before dEntity, whose setter is what switches curDT to Deco.
                this.needMap = this.getNeedMap(this.stdent);
                this.dEntity = this.stdent.deco();
            }
		}
	}
	
	StTrap sttent = null;
	
	/// <summary>
	/// Same pattern as stdEnt: the definition is loaded last, so curDT ends up as Trap, and curDS
	/// is left unchanged.
	/// </summary>
	public StTrap sttEnt
	{
		get
		{
			return this.sttent;
		}
		set
		{
			this.sttent = value;
            if (this.sttent != null)
            {
                this.needMap = this.getNeedMap(this.sttent);
                this.tEntity = this.sttent.trap();
            }
		}
	}
	
	StObstacle stoent = null;
	
	/// <summary>
	/// Any cooldown above 0 marks the obstacle as being removed; otherwise it reads Normal.
	/// </summary>
	public StObstacle stoEnt
	{
		get
		{
			return this.stoent;
		}
		set
		{
			this.stoent = value;
			this.curDS = UIDataUtil.DataState.Normal;
			if (this.stoent != null)
			{
				this.oEntity = this.stoent.obstacle();
				this.needMap = this.getNeedMap(this.stoent);
				if (this.stoent.cooldown > 0L)
				{
					this.curDS = UIDataUtil.DataState.Remove;
				}
			}
		}
	}
	
	Database.Building bentity = null;
	
	/// <summary>
	/// curDT becomes Building even when null is assigned.
	/// </summary>
	public Database.Building bEntity
	{
		get
		{
			return this.bentity;
		}
		set
		{
			this.bentity = value;
			this.curDT = UIDataUtil.DataType.Building;
			if (this.bentity != null)
			{
				// nextLvlBent becomes whatever DBuildings.nextLvl returns; cancelSure uses it for
				// the upgrade refund.
				this.nextLvlBent = data.DBuildings.nextLvl(this.bentity);
				// For GID 16, BuildCost on the held definition is replaced with
				// UIDataUtil.getWorkerHousePrice for the current user's builder value.
				if (16 == bEntity.GID)
				{
					bEntity.BuildCost = UIDataUtil.getWorkerHousePrice(UIDataUtil.currStUser.builder());
				}
			}
		}
	}
	
	Database.Building _nextLvlbent = null;
	
	/// <summary>
	/// Set from bEntity; in the Upgrade state, cancelSure reads BuildCost and BuildResource from
	/// it.
	/// </summary>
	public Database.Building nextLvlBent
	{
		get
		{
			return this._nextLvlbent;
		}
		set
		{
			this._nextLvlbent = value;
		}
	}
	
	Database.Deco dentity = null;
	
	/// <summary>
	/// Sets curDT to Deco even when null is assigned.
	/// </summary>
	public Database.Deco dEntity
	{
		get
		{
			return this.dentity;
		}
		set
		{
			this.dentity = value;
			this.curDT = UIDataUtil.DataType.Deco;
		}
	}
	
	Database.Trap tentity = null;
	
	public Database.Trap tEntity
	{
		get
		{
			return this.tentity;
		}
		set
		{
			this.tentity = value;
			this.curDT = UIDataUtil.DataType.Trap;
		}
	}
	
	Database.Obstacle oentity = null;
	
	public Database.Obstacle oEntity
	{
		get
		{
			return this.oentity;
		}
		set
		{
			this.oentity = value;
			this.curDT = UIDataUtil.DataType.Obstacle;
		}
	}
	
	/// <summary>
	/// The four flags are tested one after another, not as else-if branches. If a unit reported
	/// more than one kind, the last match (trap) would decide curDT. With a null unit nothing
	/// changes.
	/// </summary>
	private void setSFUnitValue()
	{
		if (this.sobject != null)
		{
			if (this.sobject.isBuilding)
			{
				this.curDT = UIDataUtil.DataType.Building;
				// curDT is set before the cast, so it stays correct even if the unit's record is
				// null and the setter skips loading.
				this.stbEnt = ((SBuilding)this.sobject).stBuilding;
			}
			if (this.sobject.isDeco)
			{
				this.curDT = UIDataUtil.DataType.Deco;
				this.stdEnt = ((SDeco)this.sobject).stDeco;
			}
			if (this.sobject.isObstacle)
			{
				this.curDT = UIDataUtil.DataType.Obstacle;
				this.stoEnt = ((SObstacle)this.sobject).stObstacle;
			}
			if (this.sobject.isTrap)
			{
				this.curDT = UIDataUtil.DataType.Trap;
				this.sttEnt = ((STrap)this.sobject).stTrap;
			}
		}
	}
	
	public string getStopTitleStr()
	{
		return UIDataUtil.getStopTitleStr(this.curDS);
	}
	
	/// <summary>
	/// Each getRepleaseStr call works on the string from the step before, so the object name goes
	/// in before the cancel rate. Only buildings and obstacles supply a name; decos and traps pass
	/// an empty string.
	/// </summary>
	public string getStopConStr()
	{
		string stopConStr = UIDataUtil.getStopConStr(this.curDS);
		string nameStr = string.Empty;
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				// Assumes stbEnt is set whenever curDT is Building; the same holds for stoEnt in
				// the obstacle case.
				nameStr = this.stbEnt.name();
				break;
			case UIDataUtil.DataType.Obstacle:
				nameStr = this.stoEnt.name();
				break;
		}
		stopConStr = UIDataUtil.getRepleaseStr(stopConStr, nameStr);
		// The rate from getRateByCancel is added only while construction or an upgrade is in
		// progress; the Remove state gets no number.
		switch (this.curDS) 
		{
			case UIDataUtil.DataState.Construction:
			case UIDataUtil.DataState.Upgrade:
				int num = UIDataUtil.getRateByCancel(this.curDT);
				stopConStr = UIDataUtil.getRepleaseStr(stopConStr, num);
				break;
		}
		return stopConStr;
	}
	
	public float getFinishNowNeedVal()
	{
		// Delegates with the building record even when the object is not a building.
		return UIDataUtil.getFinishNowNeedVal(this.stbEnt);
	}
	
	public float getDiamondsByRes()
	{
		return getDiamondsByRes(this.needMap);
	}
	
	/// <summary>
	/// Returns 0 for a null map or any needType other than 0. Takes the absolute value of "remain",
	/// so a remain of -500 is priced as 500 units.
	/// </summary>
	public float getDiamondsByRes(System.Collections.Hashtable map)
	{
		float diamonds = 0f;
		if (map != null)
		{
			int needType = (int)map["needType"];
			float needVal = UnityEngine.Mathf.Abs((int)map["remain"]);
			if (needType == 0)
			{
				diamonds = UIDataUtil.getDiamondsCostByRes(needVal);
			}
		}
		return diamonds;
	}
	
	/// <summary>
	/// Each unit overload unwraps to its record and returns null when the record is null. The
	/// record overloads return null when no definition exists.
	/// </summary>
	public System.Collections.Hashtable getNeedMap(SBuilding sb)
	{
		System.Collections.Hashtable map = null;
		StBuilding stb = sb.stBuilding;
		if (stb != null)
		{
			map = this.getNeedMap(stb);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(StBuilding stb)
	{
		System.Collections.Hashtable map = null;
		// For buildings this looks one level ahead; when nextLvlBuilding returns null the map is
		// null, and getDiamondsByRes then gives 0.
		Database.Building bds = stb.nextLvlBuilding();
		if (bds != null)
		{
			map = UIDataUtil.getNeedMap(bds.BuildResource, bds.BuildCost);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(SObstacle so)
	{
		System.Collections.Hashtable map = null;
		StObstacle sto = so.stObstacle;
		if (sto != null)
		{
			map = this.getNeedMap(sto);
		}
		return map;
	}
	
	/// <summary>
	/// For obstacles the clear cost is used instead of a build cost.
	/// </summary>
	public System.Collections.Hashtable getNeedMap(StObstacle sto)
	{
		System.Collections.Hashtable map = null;
		Database.Obstacle obs = sto.obstacle();
		if (obs != null)
		{
			map = UIDataUtil.getNeedMap(obs.ClearResource, obs.ClearCost);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(SDeco sd)
	{
		System.Collections.Hashtable map = null;
		StDeco std = sd.stDeco;
		if (std != null)
		{
			map = this.getNeedMap(std);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(StDeco std)
	{
		System.Collections.Hashtable map = null;
		Database.Deco dec = std.deco();
		if (dec != null)
		{
			map = UIDataUtil.getNeedMap(dec.BuildResource, dec.BuildCost);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(STrap st)
	{
		System.Collections.Hashtable map = null;
		StTrap stt = st.stTrap;
		if (stt != null)
		{
			map = this.getNeedMap(stt);
		}
		return map;
	}
	
	public System.Collections.Hashtable getNeedMap(StTrap stt)
	{
		System.Collections.Hashtable map = null;
		Database.Trap tra = stt.trap();
		if (tra != null)
		{
			map = UIDataUtil.getNeedMap(tra.BuildResource, tra.BuildCost);
		}
		return map;
	}
	
	/// <summary>
	/// Returns an empty list unless this entity's unit is the selected one. Otherwise the list
	/// starts from DBuildings.buildingFeatures and gets adjustments for buildings only.
	/// </summary>
	public System.Collections.ArrayList getAllowOperateByObject()
	{
		System.Collections.ArrayList allowOprate = new System.Collections.ArrayList();
		if (!this.isChoosing())
		{
			return allowOprate;
		}
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				if (this.stbEnt != null)
				{
					allowOprate = data.DBuildings.buildingFeatures(this.stbEnt, UIDataUtil.currStUser);
					if (!this.stbEnt.isNew)
					{
						// Only existing buildings are checked. getEndTimeForSpeed returns 0
						// outside normal mode and for buildings without boosting, so in those
						// cases nothing is removed.
						long endTime = this.getEndTimeForSpeed();
						if (endTime > Toolkit.DateEx.newDateLong())
						{
							// ArrayList.Remove removes the first element equal to the boxed value
							// and does nothing when none is present.
							allowOprate.Remove(2);
						}
					}
					switch (this.stbEnt.buildingId) 
					{
						case (int)EBuildingType.AllianceCastleBuilding:
							// With no alliance or an alliance id of 0 or less, an entry is
							// removed. A member whose post equals 1 gets an entry added, and only
							// in normal mode.
							if (StorageStruct.my.alliance == null || StorageStruct.my.alliance.id <= 0)
							{
								allowOprate.Remove(9);
							}
							else if (GLVar.currMode == GLVar.Mode.normal)
							{
								StAllianceMember selfamb = StorageStruct.my.alliance.getMemberByUid(StorageStruct.my.id);
								if (selfamb != null && 1 == selfamb.post)
								{
									allowOprate.Add(14);
								}
							}
							// A castle at level 0 also loses entry 10, whichever alliance branch
							// ran.
							if (this.stbEnt.lvl == 0)
							{
								allowOprate.Remove(10);
							}
							break;
						case (int)EBuildingType.WallBuilding:
							if (GLVar.currMode == GLVar.Mode.normal)
							{
								// A selected wall discards the feature list entirely and leaves
								// only entry 13; an unselected wall next to another wall gets
								// entry 12 added.
								if (this.isSelectedWall)
								{
									allowOprate = new System.Collections.ArrayList();
									allowOprate.Add(13);
								}
								else
								{
									bool isneighbor = STown.self.isNeighborWall((SBuilding)this.sfObject);
									if (isneighbor)
									{
										allowOprate.Add(12);
									}
								}
							}
							break;
					}
				}
				break;
			case UIDataUtil.DataType.Deco:
				if (this.stdEnt != null)
				{
					allowOprate = data.DBuildings.buildingFeatures(this.stdEnt, UIDataUtil.currStUser);
				}
				break;
			case UIDataUtil.DataType.Obstacle:
				if (this.stoEnt != null)
				{
					allowOprate = data.DBuildings.buildingFeatures(this.stoEnt, UIDataUtil.currStUser);
				}
				break;
			case UIDataUtil.DataType.Trap:
				if (this.sttEnt != null)
				{
					allowOprate = data.DBuildings.buildingFeatures(this.sttEnt, UIDataUtil.currStUser);
				}
				break;
		}
		return allowOprate;
	}
	
	public string getBuildingTimeStr()
	{
		// Empty when no building definition is loaded; otherwise the definition's day, hour and
		// minute fields are formatted together.
		string btStr = string.Empty;
		if (this.bEntity != null)
		{
			btStr = UIDataUtil.getTimeStrDHM(this.bEntity.BuildTimeD, this.bEntity.BuildTimeH, this.bEntity.BuildTimeM);
		}
		return btStr;
	}
	
	public string getNameByObject()
	{
		// Empty for curDT None or when the record for the current kind is null.
		string name = string.Empty;
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				if (this.stbEnt != null)
				{
					name = this.stbEnt.name();
				}
				break;
			case UIDataUtil.DataType.Deco:
				if (this.stdEnt != null)
				{
					name = this.stdEnt.name();
				}
				break;
			case UIDataUtil.DataType.Obstacle:
				if (this.stoEnt != null)
				{
					name = this.stoEnt.name();
				}
				break;
			case UIDataUtil.DataType.Trap:
				if (this.sttEnt != null)
				{
					name = this.sttEnt.name();
				}
				break;
		}
		return name;
	}
	
	public bool isSprNotSWFForObject()
	{
		// Defaults to true for obstacles, shop items and missing definitions.
		// string.Empty.Equals(null) is false, so a null SWF counts as false.
		bool isspr = true;
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				if (this.bEntity != null)
				{
					isspr = string.Empty.Equals(this.bEntity.SWF);
				}
				break;
			case UIDataUtil.DataType.Deco:
				if (this.dEntity != null)
				{
					isspr = string.Empty.Equals(this.dEntity.SWF);
				}
				break;
			case UIDataUtil.DataType.Trap:
				if (this.tEntity != null)
				{
					isspr = string.Empty.Equals(this.tEntity.SWF);
				}
				break;
		}
		return isspr;
	}
	
	public int getLocalIdByObject()
	{
		int localId = 0;
		switch (this.curDT) 
		{
			case UIDataUtil.DataType.Building:
				if (this.bEntity != null)
				{
					localId = this.bEntity.ID;
				}
				break;
			case UIDataUtil.DataType.Deco:
				if (this.dEntity != null)
				{
					localId = this.dEntity.ID;
				}
				break;
			case UIDataUtil.DataType.Obstacle:
				if (this.oEntity != null)
				{
					localId = this.oEntity.ID;
				}
				break;
			case UIDataUtil.DataType.Trap:
				if (this.tEntity != null)
				{
					localId = this.tEntity.ID;
				}
				break;
			// Shop items are checked in order shield, billing package, resource pack, so a later
			// non-null entity overrides an earlier one; the result is 0 when none is set.
			default:
				if (this.sEntity != null)
				{
					localId = this.sEntity.ID;
				}
				if (this.billingEntity != null)
				{
					localId = this.billingEntity.ID;
				}
				if (this.resPackEntity != null)
				{
					localId = this.resPackEntity.ID;
				}
				break;
		}
		return localId;
	}
	
	public bool isCanUpgrade()
	{
		return UIDataUtil.isCanUpgrade(this);
	}
	
	public bool isCanRemove()
	{
		return UIDataUtil.isCanRemove(this);
	}
	
	public void clickSellDecoOrTrap()
	{
		// Only decos and traps can be sold here; any other kind returns without action.
		if (this.curDT != UIDataUtil.DataType.Deco && this.curDT != UIDataUtil.DataType.Trap)
		{
			return;
		}
		int per = UIDataUtil.getRateByCancel(this.curDT);
		// A rate under 100 asks for confirmation, showing the refund; a rate of 100 or more sells
		// at once.
		if (per < 100)
		{
			int resVal = (this.curDT != UIDataUtil.DataType.Deco) ? this.tEntity.BuildCost : this.dEntity.BuildCost;
			string resName = (this.curDT != UIDataUtil.DataType.Deco) ? this.tEntity.BuildResource : this.dEntity.BuildResource;
			string title = data.DTexts.getStrByTid("TID_POPUP_HEADER_ABOUT_TO_CANCEL_SPELL");
			string content = data.DTexts.getStrByTid("TID_POPUP_TEXT_ABOUT_TO_SELL");
			content = UIDataUtil.getRepleaseStr(content , this.getNameByObject());
			// The product is truncated to an int; a cost of 1000 at rate 50 gives 500.
			resVal = (int)(resVal * per / 100.0);
			int remain = 0;
			// Any resource other than "Gold" is checked against elixir capacity.
			if ("Gold".Equals(resName))
			{
				remain = StorageStruct.my.getMaxGold() - StorageStruct.my.gold;
			}
			else
			{
				remain = StorageStruct.my.getMaxElixir() - StorageStruct.my.elixir;
			}
			// The refund shown is capped at free storage: 500 owed with 300 free shows 300.
			resVal = ((remain >= resVal) ? resVal : remain);
			content = UIDataUtil.getRepleaseStr(content, resVal);
			content = UIDataUtil.getRepleaseStr(content, UIDataUtil.getResName(resName));
			UIPAlert.self.viewType = UIPAlert.AlertViewType.Alert;
			// Passes this entity as the callback argument, which clickSureSellDecoOrTrap casts
			// back.
			UIPAlert.self.initView(title, content, this.clickSureSellDecoOrTrap, this);
		}
		else
		{
			UIDataUtil.sellDecoAndTrap(this);
		}
	}
	
	private void clickSureSellDecoOrTrap(object o)
	{
		// isReShowMainBot is cleared before the sale, and the bottom bar is hidden after it.
		UIPAlert.self.isReShowMainBot = false;
		UIDataUtil.sellDecoAndTrap((UISubstanceDataEntity)o);
		UIMainBotAnchor.self.hideBottomObj();
	}
	
	public void cancelSure()
	{
		// The percentage here is used as a multiplier directly (cost 1000 × 0.5 gives 500), unlike
		// the integer rate used for selling. A Normal state refunds nothing but still refreshes
		// the panel.
		float per = UIDataUtil.getPercentageByCancel(this.curDT);
		float resVal = 0f;
		string resName = string.Empty;
		switch (this.curDS) 
		{
			case UIDataUtil.DataState.Construction:
				// A construction refund uses the current definition; the Upgrade branch uses the
				// next level, since that level was what got paid for.
				resVal = this.bEntity.BuildCost * per;
				resName = this.bEntity.BuildResource;
				// The refund is truncated to an int before it is applied locally, and then the
				// server request is sent.
				UIDataUtil.changeResAndResetAllocation(resName, (int)resVal);
				Net.Client().cancelBuilding(this.stbEnt.id, resName, 0, 0);
				((SBuilding)this.sfObject).cancel();
				// Only construction clears the unit. The setter does nothing more on null, so the
				// records stay readable.
				this.sfObject = null;
				// Each cancel branch releases the builder with -1 after the unit is cancelled.
				STown.stUser.setLoadCurBuilder(-1, false);
				break;
			case UIDataUtil.DataState.Upgrade:
				resVal = this.nextLvlBent.BuildCost * per;
				resName = this.nextLvlBent.BuildResource;
				UIDataUtil.changeResAndResetAllocation(resName, (int)resVal);
				Net.Client().cancelBuilding(this.stbEnt.id, resName, 0, 0);
				((SBuilding)this.sfObject).cancel();
				STown.stUser.setLoadCurBuilder(-1, false);
				break;
			case UIDataUtil.DataState.Remove:
				resVal = this.oEntity.ClearCost * per;
				resName = this.oEntity.ClearResource;
				UIDataUtil.changeResAndResetAllocation(resName, (int)resVal);
				Net.Client().cancelRemoveObstacle(this.stoEnt.id);
				((SObstacle)this.sfObject).cancel();
				STown.stUser.setLoadCurBuilder(-1, false);
				break;
		}
		UIPMyAnchor.self.initVisitSelfView();
	}
	
	public void infoView()
	{
		// View type 0 opens the info tab and 1, from upgradeView, opens the upgrade tab; each
		// panel stores it in curViewType.
		this.infoAndUpgrade(0);
	}
	
	public void upgradeView()
	{
		this.infoAndUpgrade(1);
	}
	
	public void repairAC()
	{
		// Repair goes ahead only when the definition's TownHallLevel is at or below the player's
		// town hall level; otherwise a red HUD message names the level needed.
		int level = this.bEntity.TownHallLevel;
		if (level <= StorageStruct.my.getTownHallLvl())
		{
			UIDataUtil.addNewSFUnit(this.sfObject);
		}
		else
		{
			string tipstr = UIDataUtil.getNeedTownHallStr(level);
			SCfg.self.hudtxt.Add(tipstr, UnityEngine.Color.red, 1f);
		}
	}
	
	/// <summary>
	/// Hands this entity to the static panel for the building id, sets its view type and shows it.
	/// The builder hut panel gets no view type. An unknown id or a null record does nothing. Each
	/// panel's static self must already have been constructed.
	/// </summary>
	private void infoAndUpgrade(int type)
	{
		if (this.stbEnt != null)
		{
			switch (this.stbEnt.buildingId)
			{
				case (int)EBuildingType.TownHallBuilding:
					UITownHall.self.uide = this;
					UITownHall.self.curViewType = type;
					NPanelManager.showTopPanel(UITownHall.self);
					break;
				case (int)EBuildingType.GoldMineBuilding:
					UIGoldMine.self.uide = this;
					UIGoldMine.self.curViewType = type;
					NPanelManager.showTopPanel(UIGoldMine.self);
					break;
				case (int)EBuildingType.GoldStorageBuilding:
					UIGoldStorage.self.uide = this;
					UIGoldStorage.self.curViewType = type;
					NPanelManager.showTopPanel(UIGoldStorage.self);
					break;
				case (int)EBuildingType.TrainingBarrackBuilding:
					UIBarrack.self.uide = this;
					UIBarrack.self.curViewType = type;
					NPanelManager.showTopPanel(UIBarrack.self);
					break;
				case (int)EBuildingType.BuildersHutBuilding:
					UIWorkBuilder.self.uide = this;
					NPanelManager.showTopPanel(UIWorkBuilder.self);
					break;
				case (int)EBuildingType.ArmyCampBuilding:
					UITroopHourse.self.uide = this;
					UITroopHourse.self.curViewType = type;
					NPanelManager.showTopPanel(UITroopHourse.self);
					break;
				case (int)EBuildingType.LaboratoryBuilding:
					UILaboratory.self.uide = this;
					UILaboratory.self.curViewType = type;
					NPanelManager.showTopPanel(UILaboratory.self);
					break;
				case (int)EBuildingType.ElixirCollectorBuilding:
					UIElixirPump.self.uide = this;
					UIElixirPump.self.curViewType = type;
					NPanelManager.showTopPanel(UIElixirPump.self);
					break;
				case (int)EBuildingType.ElixirStorageBuilding:
					UIElixirStorage.self.uide = this;
					UIElixirStorage.self.curViewType = type;
					NPanelManager.showTopPanel(UIElixirStorage.self);
					break;
				case (int)EBuildingType.AllianceCastleBuilding:
					UIAllianceCastle.self.uide = this;
					UIAllianceCastle.self.curViewType = type;
					NPanelManager.showTopPanel(UIAllianceCastle.self);
					break;
				case (int)EBuildingType.SpellForgeBuilding:
					UISpellForge.self.uide = this;
					UISpellForge.self.curViewType = type;
					NPanelManager.showTopPanel(UISpellForge.self);
					break;
				case (int)EBuildingType.WallBuilding:
					UIWall.self.uide = this;
					UIWall.self.curViewType = type;
					NPanelManager.showTopPanel(UIWall.self);
					break;
				case (int)EBuildingType.CannonBuilding:
					UICannon.self.uide = this;
					UICannon.self.curViewType = type;
					NPanelManager.showTopPanel(UICannon.self);
					break;
				case (int)EBuildingType.ArcherTowerBuilding:
					UIArcherTower.self.uide = this;
					UIArcherTower.self.curViewType = type;
					NPanelManager.showTopPanel(UIArcherTower.self);
					break;
				case (int)EBuildingType.WizardTowerBuilding:
					UIWizardTower.self.uide = this;
					UIWizardTower.self.curViewType = type;
					NPanelManager.showTopPanel(UIWizardTower.self);
					break;
				case (int)EBuildingType.MortarBuilding:
					UIMortar.self.uide = this;
					UIMortar.self.curViewType = type;
					NPanelManager.showTopPanel(UIMortar.self);
					break;
				case (int)EBuildingType.AirDefenseBuilding:
					UIAirDefense.self.uide = this;
					UIAirDefense.self.curViewType = type;
					NPanelManager.showTopPanel(UIAirDefense.self);
					break;
				case (int)EBuildingType.TeslaTowerBuilding:
					UITeslaTower.self.uide = this;
					UITeslaTower.self.curViewType = type;
					NPanelManager.showTopPanel(UITeslaTower.self);
					break;
				case (int)EBuildingType.BowBuilding:
					UIBow.self.uide = this;
					UIBow.self.curViewType = type;
					NPanelManager.showTopPanel(UIBow.self);
					break;
				default:
					break;
			}
		}
	}
	
	public void clickFinishNow()
	{
		// Runs only when a unit and a record exist and the cooldown is above 0.
		if (this.sfObject != null && this.stbEnt != null && this.stbEnt.cooldown > 0L)
		{
			// The diamond price comes from the remaining cooldown and is truncated to an int.
			int diamondVal = (int)UIDataUtil.getDiamondsCostByTime(this.stbEnt.cooldown);
			// With 50 diamonds, a price of 30 leaves 20 and the finish goes ahead; a price of 60
			// gives -10 and shows the not-enough-diamonds alert.
			int remainVal = StorageStruct.my.diamond - diamondVal;
			if (remainVal >= 0)
			{
				UIDataUtil.requestFinishNow(this.stbEnt.id, this.stbEnt.cooldown, diamondVal, remainVal);
				SBuilding sbg = (SBuilding)this.sfObject;
				sbg.fastBuilding();
				// Reassigning runs the setter again, which reloads the record so curDS and needMap
				// match the finished building.
				this.sfObject = sbg;
				// The local diamond count is set to the remainder worked out before the request,
				// without waiting for a server reply.
				StorageStruct.my.diamond = remainVal;
				UIPMyAnchor.self.initVisitSelfView();
				TaklingData.self.OnPurchase("花费宝立即完成建筑", 1, diamondVal);
				// During the guide the arrow is restored and the bar hidden; otherwise the bottom
				// view is rebuilt for this entity.
				if (UIDataUtil.isInNewGuid())
				{
					UIPGuide.self.returnArrow(true);
					UIMainBotAnchor.self.hideBottomObj();
				}
				else
				{
					UIMainBotAnchor.self.preShowBotView(this, true);
				}
			}
			else
			{
				UIMainBotAnchor.self.hideBottomObj();
				UIPAlert.self.viewType = UIPAlert.AlertViewType.DiaNotEnough;
				UIPAlert.self.uide = this;
				UIPAlert.self.initView(string.Empty, string.Empty, null, null, null, null);
			}
		}
	}
	
	public void costDiaBuyBuilderView()
	{
		UIDataUtil.costDiaBuyBuilderView(this);
	}
	
	public void costDiaBuyResView()
	{
		UIDataUtil.costDiaBuyResView(this);
	}
	
	public long getSpeedUTime()
	{
		// Boost duration for the current speed-up type, as a long added to the current date value
		// in clickBoost.
		return UIDataUtil.getSpeedUpTimeL(this.speedUT);
	}
	
	/// <summary>
	/// Returns 0 outside normal mode and for buildings other than the three boostable kinds.
	/// Requires stbEnt to be set.
	/// </summary>
	public long getEndTimeForSpeed()
	{
		long endtime = 0L;
		if (GLVar.currMode == GLVar.Mode.normal)
		{
			switch (this.stbEnt.buildingId)
			{
				case (int)EBuildingType.GoldMineBuilding:
				case (int)EBuildingType.ElixirCollectorBuilding:
					StResourceFactory stf = StorageStruct.my.getresourceFactorys(this.stbEnt.id);
					if (stf != null)
					{
						endtime = stf.speedEnd;
					}
					break;
				case (int)EBuildingType.TrainingBarrackBuilding:
					SBarrack sba = (SBarrack)this.sfObject;
					// The barrack's local data is created on demand before StCF is read.
					if (sba._uade == null)
					{
						sba.initLocalData();
					}
					StCharacterFactory stc = sba._uade.StCF;
					if (stc != null)
					{
						endtime = stc.speedEnd;
					}
					break;
				case (int)EBuildingType.SpellForgeBuilding:
					endtime = StorageStruct.my.speedEnd;
					break;
			}
		}
		return endtime;
	}
	
	public int getSpeedMultiple()
	{
		int multiple = 1;
		long endtime = this.getEndTimeForSpeed();
		// The multiplier applies while the end time is at or after now; otherwise it is 1.
		if (endtime >= Toolkit.DateEx.newDateLong())
		{
			multiple = UIDataUtil.getSpeedUpMultiple(this.speedUT);
		}
		return multiple;
	}
	
	public void clickBoost()
	{
		// Exits unless the object has a boost type and a unit, and the player holds at least the
		// definition's BoostCost in diamonds.
		if (this.speedUT == UIDataUtil.SpeedUpType.None || this.sfObject == null || StorageStruct.my.diamond < this.bEntity.BoostCost)
		{
			return;
		}
		long beginTime = Toolkit.DateEx.newDateLong();
		// The boost window starts now and lasts getSpeedUTime, stored as begin and end values on
		// the matching factory or on the user.
		long endTime = beginTime + this.getSpeedUTime();
		switch (this.stbEnt.buildingId)
		{
			case (int)EBuildingType.GoldMineBuilding:
			case (int)EBuildingType.ElixirCollectorBuilding:
				Net.Client().quickenResource(this.stbEnt.id);
				StResourceFactory stf = StorageStruct.my.getresourceFactorys(this.stbEnt.id);
				stf.speedBegin = beginTime;
				stf.speedEnd = endTime;
				if (this.stbEnt.buildingId == (int)EBuildingType.GoldMineBuilding)
				{
					((SGold_Mine)this.sfObject).isAccelerationEffects();
				}
				else
				{
					((SElixir_Pump)this.sfObject).isAccelerationEffects();
				}
				TaklingData.self.OnPurchase("花费宝石加速生产资源", 1, this.bEntity.BoostCost);
				break;
			case (int)EBuildingType.TrainingBarrackBuilding:
				Net.Client().quickenCharacter(this.stbEnt.id);
				SBarrack sba = (SBarrack)this.sfObject;
				StCharacterFactory stc = sba._uade.StCF;
				stc.speedBegin = beginTime;
				stc.speedEnd = endTime;
				sba.isAccelerationEffects();
				TaklingData.self.OnPurchase("花费宝石加速生产兵", 1, this.bEntity.BoostCost);
				break;
			case (int)EBuildingType.SpellForgeBuilding:
				Net.Client().quickenSpell(this.stbEnt.id);
				StorageStruct.my.speedBegin = beginTime;
				StorageStruct.my.speedEnd = endTime;
				((SSpell_Forge)this.sfObject).isAccelerationEffects();
				TaklingData.self.OnPurchase("花费宝石加速生产药水", 1, this.bEntity.BoostCost);
				break;
		}
		// Diamonds are deducted as a negative change after the branch has run, and then the top
		// panel and bottom view are refreshed.
		UIDataUtil.changeResAndResetAllocation("Diamonds", -this.bEntity.BoostCost);
		UIPMyAnchor.self.initVisitSelfView();
		UIMainBotAnchor.self.preShowBotView(this, true);
	}
	
	Database.BillingPackage _billingEntity = null;
	
	public Database.BillingPackage billingEntity
	{
		get
		{
			return this._billingEntity;
		}
		set
		{
			this._billingEntity = value;
			// Shop items clear the unit kind so getLocalIdByObject falls through to its default
			// case.
			this.curDT = UIDataUtil.DataType.None;
		}
	}
	
	Database.ResourcePack _resPackEntity = null;
	
	public Database.ResourcePack resPackEntity
	{
		get
		{
			return this._resPackEntity;
		}
		set
		{
			this._resPackEntity = value;
			this.curDT = UIDataUtil.DataType.None;
		}
	}
	
	/// <summary>
	/// Only capacity percentages 10, 50 and 100 give a title, and only for gold and elixir; dark
	/// elixir and any other value return an empty string.
	/// </summary>
	public string getStrResPackTit()
	{
		if (this.resPackEntity == null)
		{
			return string.Empty;
		}
		string restr = string.Empty;
		string smlStr = string.Empty;
		string midStr = string.Empty;
		string lrgStr = string.Empty;
		switch (this.resPackEntity.Resource)
		{
			case "Gold":
				smlStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_10");
				midStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_50");
				lrgStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_GOLD_FULL");
				break;
			case "Elixir":
				smlStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_10");
				midStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_50");
				lrgStr = data.DTexts.getStrByTid("TID_RESOURCE_PACK_ELIXIR_FULL");
				break;
			case "DarkElixir":
				break;
		}
		switch (this.resPackEntity.CapacityPercentage)
		{
			case 10:
				restr = smlStr;
				break;
			case 50:
				restr = midStr;
				break;
			case 100:
				restr = lrgStr;
				break;
		}
		return restr;
	}
	
	/// <summary>
	/// The amount is max capacity × percentage / 100, capped at free space: max 10000 at 10% gives
	/// 1000, cut to 400 if only 400 is free.
	/// </summary>
	public System.Collections.Hashtable getMapResPackBuyVal()
	{
		System.Collections.Hashtable map = new System.Collections.Hashtable();
		string valstr = string.Empty;
		string vaLstr = string.Empty;
		int num = 0;
		int remain = 0;
		int per = 0;
		int cost = 0;
		if (this.resPackEntity != null)
		{
			string resname = UIDataUtil.getResName(this.resPackEntity.Resource);
			switch (this.resPackEntity.Resource)
			{
				case "Gold":
					num = StorageStruct.my.getMaxGold() * this.resPackEntity.CapacityPercentage / 100;
					remain = StorageStruct.my.getRemainGoldSpace();
					num = ((num >= remain) ? remain : num);
					break;
				case "Elixir":
					num = StorageStruct.my.getMaxElixir() * this.resPackEntity.CapacityPercentage / 100;
					remain = StorageStruct.my.getRemainElixirSpace();
					num = ((num >= remain) ? remain : num);
					break;
				case "DarkElixir":
					break;
			}
			if (num > 0)
			{
				// The diamond price is computed only when something can be bought, so a full
				// storage leaves every price at 0.
				per = (int)UIDataUtil.getDiamondsCostByRes(num);
				cost = per;
                // While activity 7 exists and global 111 is positive, the cost becomes ceil(price
                // × value / 100): a price of 25 with value 80 costs 20. The original price is kept
                // for display.
                StActivity act = StorageStruct.my.getActivityBy(7);
                if (act != null)
                {
                    Database.Global gb = UIDataUtil.getGlobalById(111);
                    double dis = 0;
                    if (gb != null)
                    {
                        dis = gb.NumberValue;
                    }
                    if (dis > 0)
                    {
                        dis = per * dis / 100;
                        cost = (int)System.Math.Ceiling(dis);
                        vaLstr = data.DTexts.getStrByTid("TID_yuanjia") + per;
                    }
                }

                valstr = num + " " + resname;
			}
		}
		// All five keys are always added, holding 0 or empty strings when there is no pack or no
		// room.
		map.Add("valStr", valstr);
		map.Add("valGet", num);
		map.Add("cost", cost);
		map.Add("originalVal", per);
		map.Add("orignStr", vaLstr);
		return map;
	}
	
	Database.Shield _sentity = null;
	
	public Database.Shield sEntity
	{
		get
		{
			return this._sentity;
		}
		set
		{
			// Like the other shop-item setters, this resets curDT to None.
			this._sentity = value;
			this.curDT = UIDataUtil.DataType.None;
		}
	}
}
