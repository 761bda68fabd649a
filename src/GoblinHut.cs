/*
 * Sets the hut's starting position. Without a stored initXY, it sits at a height derived from its
 * tile count. With one, it returns to initXY: its worker is cleared, its panel, shadow, slider and
 * obstacle are shown, ruins are hidden, any Fence_const child is destroyed, and click and drag are
 * enabled. Both paths activate it and reset mapXY.
 */
using UnityEngine;

public class GoblinHut : SBuilding {
	public void initLocalPosition () {
		if (initXY == Vector3.zero) {
			// A tile count of 4 gives 777 - 84 = 693.
			int grid = 777 - tiled._num * 21;
			transform.localPosition = new Vector3 (0, grid, 0);
		} else {	
			sfWorker = null;
			
			if(mainPanel != null){
				NGUITools.SetActive(mainPanel.gameObject, true);
			}
			if(shadowSprite != null){
				NGUITools.SetActive(shadowSprite.gameObject, true);
			}
			if(slider != null){
				NGUITools.SetActive(slider.gameObject, true);
			}
			Transform fenceConstTr = transform.Find("Fence_const");
			if(fenceConstTr != null){
				Destroy(fenceConstTr.gameObject);
			}
			if(Obstacle != null){
				NGUITools.SetActive(Obstacle, true);
			}
			if(ruinsSprite != null){
				NGUITools.SetActive(ruinsSprite.gameObject, false);
			}
			transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive (gameObject, true);
		mapXY = Vector2.zero;
		
	}
}
