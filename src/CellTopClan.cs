/*
 * A clan leaderboard row that fills its labels and sprites from an NTopAlliance and passes itself
 * to a callback when clicked. init shows rank, name, points, member count and clan icon, gives
 * ranks 1–3 their own badge, and shows movement since yesterday's rank.
 */
using UnityEngine;
using CocService;

public class CellTopClan : UIEventListener {
	public UILabel labelTopNum;
	public UILabel labelName;
	public UILabel labelClanNum;
	public UILabel labelCupNum;
	public UILabel labelContrast;
	public UISprite spriteContrast;
	public UISprite spriteTop;
	public UISprite clanIcon;

	private CallbackWithParam clickBack;
	public NTopAlliance topCan;
	
	public void init(CallbackWithParam cwp,NTopAlliance topCan){
		clickBack=cwp;
		this.topCan=topCan;
		int zhou = topCan.top;//当前排名
		labelTopNum.text=zhou+"";
		labelName.text=topCan.name;
		labelCupNum.text=topCan.points+"";
		// Treats the alliance's icon value as an index into the shared icon table.
		string ico=(string)UIOwnerAC.icons[topCan.icon];
		clanIcon.spriteName=ico;
		labelClanNum.text=data.DTexts.getStrByTid("TID_CLAN_MEMBERS")+topCan.members+" / "+topCan.maxMembers;
		
		// Ranks 1 to 3 use "tops_top_01" to "tops_top_03"; every other rank, including 0 or below,
		// uses "tops_top_04".
		if(zhou > 0 && zhou < 4)
		{
			spriteTop.spriteName = "tops_top_0"+zhou;
			NGUITools.SetActive(spriteTop.gameObject,true);
		}else{
			spriteTop.spriteName = "tops_top_04";
			NGUITools.SetActive(spriteTop.gameObject,true);

		}
		int yesterdayTop = topCan.yesterdayTop;//昨日排名
		// A positive difference means the rank dropped. For example, current 5 and yesterday 8
		// gives -3, so the up arrow shows with a green 3. A difference of 0 shows the unchanged
		// sprite, moves its parent to y 0 and hides the number.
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
