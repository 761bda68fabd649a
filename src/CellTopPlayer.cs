/*
 * A player leaderboard row that fills its labels and sprites from an NTopUser and passes itself to
 * a callback when clicked. init shows rank, level, trophies and name, and shows the clan name and
 * icon only when the player belongs to an alliance. Ranks 1–3 get their own badge, and a coloured
 * arrow shows the change since yesterday's rank.
 */
using UnityEngine;
using CocService;

public class CellTopPlayer : UIEventListener {
	public UILabel labelTopNum;
	public UISprite spriteTopNum;
	public UISprite spriteContrast;
	public UILabel labelContrast;
	public UILabel labelLvl;
	public UILabel labelName;
	public UISprite clanIcon;
	public UILabel labelClanName;
	public UILabel labelCup;
	private CallbackWithParam clickBack;
	public NTopUser topUser;
	
	public void init(CallbackWithParam cwp,NTopUser topUser){
		clickBack=cwp;
		this.topUser=topUser;
		int zhou=topUser.top;//当前排名
		labelTopNum.text=zhou+"";
		labelLvl.text=topUser.lvl+"";
		labelCup.text=topUser.points+"";//显示奖杯数
		labelName.text=topUser.name;
		// An allianceId of 0 or below counts as no clan, so the clan icon and name are hidden.
		if(topUser.allianceId>0)
		{
			labelClanName.text=topUser.allianceName;
			string ico=(string)UIOwnerAC.icons[topUser.icon];
			clanIcon.spriteName=ico;
			NGUITools.SetActive(clanIcon.gameObject,true);
			NGUITools.SetActive(labelClanName.gameObject,true);
		}else{
			NGUITools.SetActive(clanIcon.gameObject,false);
			NGUITools.SetActive(labelClanName.gameObject,false);
		}
		
		// Ranks 1 to 3 use "tops_top_01" to "tops_top_03"; every other rank uses "tops_top_04".
		if(zhou > 0 && zhou < 4)
		{
			spriteTopNum.spriteName = "tops_top_0"+zhou;
			NGUITools.SetActive(spriteTopNum.gameObject,true);
		}else{
			spriteTopNum.spriteName = "tops_top_04";
			NGUITools.SetActive(spriteTopNum.gameObject,true);
		}
		int yesterdayTop = topUser.yesterdayTop;//昨日排名
		// For example, current 12 and yesterday 10 gives +2, a drop, shown with a red down arrow
		// and 2. A difference of 0 shows the unchanged sprite, sets its parent's y to 0 and hides
		// the number.
		int contrast_num= zhou - yesterdayTop;
		labelContrast.text=Mathf.Abs(contrast_num)+"";//CurrentRank-yesterdayRank = 正数为掉，0为不变，负数为上升 
		if(contrast_num>0)
		{
			spriteContrast.spriteName = "tops_down";
			labelContrast.color=Color.red;
		}
		if(contrast_num<0)
		{
			spriteContrast.spriteName = "tops_up";
			labelContrast.color=Color.green;
		}
		if(contrast_num==0)
		{
			spriteContrast.spriteName = "tops_bubian";
			Vector3 ve=spriteContrast.transform.parent.localPosition;
			ve.y=0;
			spriteContrast.transform.parent.localPosition=ve;
			NGUITools.SetActive(labelContrast.gameObject,false);
		}
	}
	
	
	/// <summary>
	/// Passes this row to the callback; a null callback makes a click do nothing.
	/// </summary>
	private void OnClick(){
		if (clickBack != null) {
			clickBack(this);
		}
	}
}
