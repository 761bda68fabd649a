/*
 * Waits one frame, then scales itself to screen size divided by NSetZoom.zoomValue.
 */
using UnityEngine;
using System.Collections;

public class NBackGround : MonoBehaviour
{
	
	IEnumerator Start(){
		yield return null;
		Vector3 size = transform.localScale;
		size.x = Screen.width / NSetZoom.zoomValue;
		size.y = Screen.height /NSetZoom.zoomValue;
		transform.localScale = size;
	}
}
