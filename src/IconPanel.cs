/*
 * Shows an icon by sprite name, or hides the panel and clears the name.
 */
using UnityEngine;

public class IconPanel : MonoBehaviour {
	
	
	public UISprite icon;
	public UISprite bg;

	public void show(string name){
		string spriteName = icon.spriteName;
		// The name is assigned only when it differs from the current one.
		if (spriteName != name) {
			icon.spriteName = name;
		}
		NGUITools.SetActive (gameObject, true);
	}
	public void hide(){
		icon.spriteName = string.Empty;
		NGUITools.SetActive (gameObject, false);
	}
}
