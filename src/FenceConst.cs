/*
 * Plays a construction animation over a map unit once and then removes itself. init must run
 * first: it binds the unit, places the clip 20 units below the unit's tile, hides the clip and
 * subscribes to its frame events. play hides the unit's panel and shadow and both sprites, then
 * starts the clip from frame 1. The frame handler detects the end, and finishGridMovieClip shows
 * the panel and shadow again before destroying this object.
 */
using UnityEngine;
using Toolkit;
using pumpkin.swf;
using pumpkin.events;

public class FenceConst : MonoBehaviour {
	public UIPanel points;
	public UISprite newSprite;
	public UISprite upSprite;
	public MovieClipBehaviour _movieClip;
	
	SMapUnit mapUnit = null;
	bool isLastFrame=false;
	/// <summary>
	/// Picks a random child of points, or returns null when points is missing or has no children.
	/// </summary>
	public Transform fenceConstPoint {
		get {
			if(points == null || points.transform.childCount == 0){
				return null;
			}
			int i = NumEx.NextInt(0,points.transform.childCount-1);
			return points.transform.GetChild(i);
		}
	}

	public void init(SMapUnit mapUnit){
		this.mapUnit = mapUnit;
		_movieClip.movieClip.gotoAndStop (1);
		_movieClip.transform.localPosition = mapUnit.tiled.transform.localPosition - new Vector3 (0, 20, 0);
		// Walls keep normal scale; any other unit gets the clip doubled in x and y.
		if (mapUnit is Wall) {
			_movieClip.transform.localScale = new Vector3(1,1,1);
		}else{
			_movieClip.transform.localScale = new Vector3(2,2,1);
		}
		
		NGUITools.SetActive (_movieClip.gameObject, false);
		
		_movieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
	}
	public void play(){
		// Does nothing until init has bound a unit.
		if (mapUnit != null) {
			GameObject stateObj = mapUnit.mainPanel;
			SShadow shadow = mapUnit.shadowSprite;
			if(shadow != null){
				NGUITools.SetActive(shadow.gameObject, false);
			}
			NGUITools.SetActive(stateObj.gameObject, false);
			NGUITools.SetActive(newSprite.gameObject, false);
			NGUITools.SetActive(upSprite.gameObject, false);
			NGUITools.SetActive (_movieClip.gameObject, true);
			_movieClip.movieClip.gotoAndStop (1);
			_movieClip.movieClip.gotoAndPlay (1);
		}
	}
	private void enterFarme (CEvent e)
	{
		// A non-looping clip finishes on its last frame. A looping clip only records reaching the
		// last frame and finishes when the next frame wraps back to 1.
		if (_movieClip.currentFrame == _movieClip.movieClip.totalFrames) {
			if(_movieClip.movieClip.looping){
				isLastFrame = true;
			}else{
				finishGridMovieClip();
			}
		}
		if (_movieClip.currentFrame == 1 && isLastFrame) {
			isLastFrame = false;
			finishGridMovieClip ();
		}
	}
	
	private void finishGridMovieClip ()
	{
		if (mapUnit != null) {
			GameObject stateObj = mapUnit.mainPanel;
			NGUITools.SetActive(stateObj.gameObject, true);
			SShadow shadow = mapUnit.shadowSprite;
			
			if(shadow != null){
				NGUITools.SetActive(shadow.gameObject, true);
			}
		}
		// The helper is destroyed in both cases, even when no unit is bound.
		Destroy (this.gameObject);
	}
}
