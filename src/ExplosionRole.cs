/*
 * Holds a SWF movie clip and two private callbacks, and defines no methods.
 */
using UnityEngine;
using pumpkin.swf;

public class ExplosionRole : MonoBehaviour {
	public MovieClipBehaviour _movieClip;
	
	CallbackNoneParam finishGridAnCallback;
	CallbackNoneParam eachFrameCallback;
}
