using UnityEngine;

/// <summary>
/// The map camera (SCfg.mainCamera). It carries the music AudioSource and the SmoothFollow, and
/// disabling it blocks long presses on the map. lastHit is the ray hit of the last tap on the map,
/// which SBackGround hands to the tap handlers.
/// </summary>
public class MyMainCamera : MonoBehaviour {

	public static RaycastHit lastHit;
}
