using UnityEngine;

public class NBackGround : MonoBehaviour
{
	
	/// <summary>
	/// Runs once. A 1920-wide screen with zoomValue 2 gives x 960.
	/// </summary>
	void Awake(){
		Vector3 size = transform.localScale;
		size.x = Screen.width / NSetZoom.zoomValue;
		size.y = Screen.height /NSetZoom.zoomValue;
		transform.localScale = size;
	}
}
