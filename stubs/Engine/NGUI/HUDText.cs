// Stands in for the HUDText add-on of NGUI 2.x: floating text, written to the log headless.
using UnityEngine;

public class HUDText : MonoBehaviour
{
	public void Add(object obj, Color c, float stayDuration = 0f)
	{
		Debug.Log("[hud] " + obj);
	}
}
