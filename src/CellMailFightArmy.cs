/*
 * Draws one unit slot in a battle record: an icon scaled into 50 by 50, a count and level stars.
 */
using UnityEngine;

public class CellMailFightArmy : UIEventListener {

	public UISprite armySpr;
	public GameObject starObj;
	public UILabel numLab;

	public void initCellView ( string imgName ,int num ,int lvl ){
		UIDataUtil.setUIImgLessenBy(armySpr ,imgName ,50,50 );

		string numStr =string.Empty;
		
		if (num > 0) {
			numStr = "x" + num +"";
		}
		
		numLab.text = numStr;

		int starLen = starObj.transform.GetChildCount();
		
		for (int i = 0; i < starLen; i++) {
			Transform star = starObj.transform.GetChild(i );
			
			star.gameObject.SetActive(false );
			
			// Stars named "00" plus an index below lvl are shown, and only when lvl is above 1.
			// For example, lvl 3 shows 000, 001 and 002, while lvl 1 shows none.
			if ( lvl > 1 ) {
				for (int j = 0; j < lvl; j++) {
					
					if (star.name == "00"+j ) {
						star.gameObject.SetActive(true );
					}
				}
			}
		}
	}
}
