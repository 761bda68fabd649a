/*
 * Unity component holding root and mask objects, registered in static self.
 */
using UnityEngine;

public class NDepthMask : MonoBehaviour {

	public GameObject root;
	public GameObject mask;
	
	public static NDepthMask self;
	
	public NDepthMask () {
		self = this; 
	}
}
