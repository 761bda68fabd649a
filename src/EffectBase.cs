/*
 * Base for effects driven by a MovieClipBehaviour. initAndPlay stores a finish callback, hooks a
 * per-frame listener and restarts the clip from frame 1. The listener passes the effect to the
 * callback once the current frame equals the total frame count.
 */
using UnityEngine;
using pumpkin.swf;
using pumpkin.events;

public class EffectBase : MonoBehaviour
{
    public MovieClipBehaviour _movieClip;

    private CallbackWithParam finishCallback;

    public MovieClipBehaviour movieClip
    {
        get
        {
            if (_movieClip == null)
            {
                _movieClip = GetComponent<MovieClipBehaviour>();
            }
            return _movieClip;
        }
        set
        {
            _movieClip = value;
        }
    }

    public void initAndPlay(CallbackWithParam finishGridAnCallback)
    {
        finishCallback = finishGridAnCallback;
        // Removing the listener first stops a reused effect from receiving it twice.
        movieClip.movieClip.removeEventListener(CEvent.ENTER_FRAME, enterFarme);    
        movieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
        movieClip.movieClip.gotoAndPlay(1);
    }


    private void enterFarme(CEvent e)
    {
        if (movieClip.currentFrame == movieClip.movieClip.totalFrames && finishCallback != null)
        {
            finishCallback(this);
        }
    }
}
