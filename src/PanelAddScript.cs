/*
 * Passes add and delete clicks to the bound map unit. Adding works only while the unit is in its
 * put-down state; deleting works whenever a unit is set.
 */
using UnityEngine;

public class PanelAddScript : MonoBehaviour {
	public UISprite addSprite;
	public UISprite delSprite;
	
	public SMapUnit mapUnit;
	
	private void addClick(){
		if (mapUnit != null && mapUnit.IsPutDownState) {
			mapUnit.addUnit();
		}
	}
	private void delClick(){
		if (mapUnit != null) {
			mapUnit.delUnit();
		}
	}
	
}
