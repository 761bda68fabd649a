/*
 * Renders one battle record in the mail list: initEmailView stores the click callback and, only
 * when oneAttackMail is set, fills the left side (opponent, clan, loot, elapsed time, attacking
 * units) and the right side (result, stars, points, revenge button). Clicks are ignored until a
 * mail has been rendered. The replay and revenge handlers use the same mail's id to open the
 * replay or the attack view.
 */
using UnityEngine;
using CocService;						//多功能服务器 必须引这个头

/// <summary>
/// 战斗记录cell
/// </summary>
public class CellEmail : UIEventListener {

	public UILabel playerName;
	public UILabel playerPoint;
	public UILabel playerGetGold;
	public UILabel playerGetExlir;
	public UILabel attTimelab;
	public UILabel playerACName;

	public UILabel resultLab;
	public UILabel resultPoint;
	public UILabel btnReplay;
	public UILabel btnRevenge;
	
	public GameObject starObj;
	public GameObject ACObj;
	public GameObject AttackArmyWrap;
	public GameObject prefableAttackArmy;
	public GameObject revengeBtnObj;
	
	public UISlicedSprite resultBG;
	public UISprite allianceSpr;

	public StAttackMail oneAttackMail;
	CallbackWithParam clickBack;			//定义为 由逻辑控制类实现的返回块
	bool isCanClick;

	void OnClick() {
		if (isCanClick) if (clickBack != null) clickBack (this);
	}

	public void initEmailView( CallbackWithParam cwp = null) {
		clickBack = cwp;
		// Reset before rendering so that a cell reused without a mail does not stay clickable.
		isCanClick = false;
		fightEmailView ();
	}

	void fightEmailView () {
		if ( oneAttackMail != null) {
			isCanClick = true;
			fightEmailLeftView();
			fightEmailRightView();
		}
	}

	/// <summary>
	/// 左侧部分
	/// </summary>
	void fightEmailLeftView () {
		// Clan name and icon are shown only when the clan id is positive, and the icon is looked
		// up by the mail's clan icon index.
		bool isHaveAlliance = oneAttackMail.clanId > 0 ;
		
		if ( isHaveAlliance ) {
			playerACName.text = oneAttackMail.clanName;
			string icon =(string)UIOwnerAC.icons[oneAttackMail.clanIcon ];
			UIDataUtil.setUIImgAutoScale(allianceSpr , icon , 32 ,23 );
		}
		
		ACObj.SetActive(isHaveAlliance );
		
		playerName.text = oneAttackMail.enemyUserName;
		
		playerGetGold.text = oneAttackMail.robGold +"";
		playerGetExlir.text = oneAttackMail.robElixir +"";
		playerPoint.text = oneAttackMail.enemyPoint +"";
		
		//过去多久
		string timeStr = data.DTexts.getStrByTid("TID_STREAM_ENTRY_AGE");
		//剩余时长
		string timeSTtr = UIDataUtil.getTimeStrMS(Toolkit.DateEx.newDateLong()-oneAttackMail.createTime,false );
		
		// The elapsed time is now minus the mail's creation time, formatted and put into the
		// localized age template.
		timeStr = UIDataUtil.getRepleaseStr(timeStr ,timeSTtr);
		attTimelab.text = timeStr;
		
		fightEmailLeftArmyView ();
	}

	/// <summary>
	/// 左侧部队
	/// </summary>
	void fightEmailLeftArmyView () {
		// Existing children of the wrap are reused as slots, and extra ones are created from the
		// prefab. At most 11 units are shown, spaced 60 apart along x. For example, with 3
		// children and 5 entries, slots 0 to 2 are reused and 2 are added, at x 0, 60, 120, 180
		// and 240.
		int wraLen = AttackArmyWrap .transform.GetChildCount();
		int wraLen1 = oneAttackMail.attackMailCharacters .Count;
		
		Vector3 posItem = Vector3.zero;
		if (wraLen1 > 11) wraLen1 = 11 ;
		
		for (int i = 0; i < wraLen1 ; i++) {
			StAttackMailCharacter smc = (StAttackMailCharacter)oneAttackMail.attackMailCharacters [i];
			Transform trans = null;
			
			if ( i < wraLen ) {
				trans = AttackArmyWrap.transform.GetChild (i);
			}
			
			// Entry types other than the three handled below keep the icon for an empty name.
			string picIconStr = UIDataUtil.getArmyImgStr (string.Empty);
			
			switch (smc.objType ) {
			case OBJ.CHARACTER  :
				picIconStr = UIDataUtil.getArmyImgStr (smc.character ().Name);
				break ;
				
			case OBJ.SPELL  :
				picIconStr = UIDataUtil.getArmyImgStr ( smc.spell ().Name );
				break ;
				
			case OBJ.ACHIEVEMENT:
				picIconStr = (string)UIOwnerAC.icons[ smc.gid ];
				// Achievement entries take a clan icon by gid and always show a count of 1, which
				// overwrites the entry's num.
				smc.num = 1 ;
				break ;
			}
		
			GameObject newObj = null;
			
			if (trans == null) {
				newObj = NGUITools.AddChild( AttackArmyWrap ,prefableAttackArmy);
			} else {
				newObj = trans.gameObject ;
				newObj.SetActive(true);
			}
			
			newObj.transform.localPosition = posItem ;			//定位
			
			CellMailFightArmy scmf = newObj.GetComponent<CellMailFightArmy> ();
			newObj.name = "00" + i ;
			
			scmf.initCellView( picIconStr , smc.num , smc.lvl );
			
			posItem.x += 60;
		}
		
		// Children beyond the shown count are hidden rather than destroyed, so later renders can
		// reuse them.
		if (wraLen > wraLen1) {
			for (int j = wraLen1;j < wraLen ;j++) {
				Transform trans = AttackArmyWrap.transform.GetChild (j);
				
				if ( trans != null) {
					trans.gameObject.SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// 战斗结果右侧
	/// </summary>
	void fightEmailRightView () {
		// A star count of zero takes the win branch and hides the stars. Otherwise the loss text
		// is shown and the first starNum star sprites get the filled image; for example, starNum 2
		// with 3 stars fills the first two.
		bool isWin = oneAttackMail.starNum == 0 ;
		string result ="";
		var point = oneAttackMail.robPoint;
		
		if (isWin) {
			result = data.DTexts.getStrByTid("TID_YOU_WIN" );
			resultBG.color = Utl.newColor(239,209,147);
			
			starObj.SetActive(false );
		}else {
			result = data.DTexts.getStrByTid("TID_YOU_LOST" );
			resultBG.color = Utl.newColor(238,164,140);
			
			starObj.SetActive(true );
			
			int len = starObj.transform.GetChildCount();
			
			for (int i = 0; i < len; i++) {
				Transform trans = starObj.transform.GetChild (i);
				
				if (trans != null) {
					UISprite starSpr = trans.GetComponent<UISprite>();
					
					if ( i < oneAttackMail.starNum) {
						starSpr.spriteName = "fubeng_xingxing_01";
					}else {
						starSpr.spriteName = "fubeng_xingxing_03";
					}
				}
			}

			// The sign flip is applied to a local copy, so the stored mail keeps its value.
			point = -point;
		}
		
		resultLab.text = result ;
		resultPoint.text = point + "";
		
		btnReplay.text = data.DTexts.getStrByTid("TID_RESTART_REPLAY_BUTTON");
		btnRevenge.text = data.DTexts.getStrByTid("TID_REVENGE");
		
		revengeBtnObj.SetActive(oneAttackMail.isShowRevenge );
	}

	/// <summary>
	/// 结果-- 重播
	/// </summary>
	void clickReplayBtn() {
		//发送消息给socket 获取战报  其实就是进房间  然后再开始逻辑 但是这次进房间过程seqId和battleId与之前的不相同  多此一举  为了简单化
		UIDataUtil.goToReplayAttackView(oneAttackMail.emid,null);
	}

	/// <summary>
	/// 结果--复仇
	/// </summary>
	void clickRevengeBtn() {
		int cnt = StorageStruct.my.characters.Count;
		
		// Revenge needs at least one character. With an active shield, the player confirms its
		// removal in a popup whose confirm callback starts the attack.
		if (cnt > 0 ) {
			
			if ( StorageStruct.my.shield > 0) {
				UIPAlert.self.initView("TID_POPUP_SHIELD_REMOVAL_TITLE","TID_POPUP_SHIELD_REMOVAL",exceFunToRevengePlayer ,null );
			}else {
				exceFunToRevengePlayer(null);
			}
			
		}else {
			UIDataUtil.noticeInfo("TID_NO_TROOPS", Color.red);
		}
	}

	void exceFunToRevengePlayer (object o){
		// 跳转到作战界面
		UIDataUtil.goToFightView(true, oneAttackMail.emid,false);
	}
}
