/*
 * Places four corner arrow sprites around a tile footprint and switches which one is visible. init
 * puts them at mirrored offsets that grow with the tile's _num. line shows only the matching
 * sprite and activates this object. lineOn reports whether that sprite is currently showing, and
 * initWall turns all four sprites on while hiding this object. The sprite list is filled on the
 * first call of line, lineOn or initWall and is reused afterward.
 */
using UnityEngine;
using System.Collections;

public class ArrowScript : MonoBehaviour {
	public UISprite sprite_1;
	public UISprite sprite_2;
	public UISprite sprite_3;
	public UISprite sprite_4;
	public UITiledSprite tile;

	/// <summary>
	/// Filled once with sprite_1 to sprite_4 in that order; the Count check stops later calls from
	/// adding duplicates.
	/// </summary>
	ArrayList list = new ArrayList ();
	public void init(){
		// If any of the five references is missing, the sprite positions stay as they were.
		if (tile != null && sprite_1 != null && sprite_2 != null && sprite_3 != null && sprite_4 != null) {
			int num = tile._num;
			// Offsets grow by 13.5 and 10.5 per extra tile unit. For num 2, x = 27 + 13.5 + 5 =
			// 45.5 and y = 21 + 10.5 + 5 = 36.5, so sprite_1 sits at (-45.5, 36.5) and sprite_4 at
			// (45.5, -36.5).
			float x = 27 + (num - 1) * 13.5f + 5f;
			float y = 21 + (num - 1) * 10.5f + 5f;
			Vector3 v3 = sprite_1.transform.localPosition;
			v3.x = -x;
			v3.y = y;
			sprite_1.transform.localPosition = v3;
			
			Vector3 v3_1 = sprite_2.transform.localPosition;
			v3_1.x = x;
			v3_1.y = y;
			sprite_2.transform.localPosition = v3_1;
			
			Vector3 v3_2 = sprite_3.transform.localPosition;
			v3_2.x = -x;
			v3_2.y = -y;
			sprite_3.transform.localPosition = v3_2;
			
			Vector3 v3_3 = sprite_4.transform.localPosition;
			v3_3.x = x;
			v3_3.y = -y;
			sprite_4.transform.localPosition = v3_3;
		}
	}
	public void line(UISprite sprite){
		init ();
		if (list.Count < 1) {
			list.Add(sprite_1);
			list.Add(sprite_2);
			list.Add(sprite_3);
			list.Add(sprite_4);
		}
		foreach (UISprite sp in list) {
			// A sprite that is not one of the four hides all of them, yet this object is still
			// activated below.
			if(sprite == sp){
				NGUITools.SetActive(sp.gameObject, true);
			}else{
				NGUITools.SetActive(sp.gameObject, false);
			}
		}
		NGUITools.SetActive(gameObject, true);
	}

	public bool lineOn(UISprite sprite){
		if (list.Count < 1) {
			list.Add(sprite_1);
			list.Add(sprite_2);
			list.Add(sprite_3);
			list.Add(sprite_4);
		}
		bool on = false;
		foreach (UISprite sp in list) {
			// True only when this object and the matching sprite are both active themselves;
			// activeSelf ignores the state of parents.
			if(sprite == sp && gameObject.activeSelf && sp.gameObject.activeSelf){
				on = true;
				break;
			}
		}
		return on;
	}
	public void initWall(){
		if (list.Count < 1) {
			list.Add(sprite_1);
			list.Add(sprite_2);
			list.Add(sprite_3);
			list.Add(sprite_4);
		}
		foreach (UISprite sp in list) {
			NGUITools.SetActive(sp.gameObject, true);
		}
		// Leaves every sprite on but the whole arrow object hidden.
		NGUITools.SetActive (gameObject, false);
	}
}
