/*
 * Plays a death clip once, then hides its game object and returns itself to CharacterPool for
 * reuse. Update does nothing until play arms the check, and from then on it watches the clip each
 * frame.
 */
using UnityEngine;
using pumpkin;
using pumpkin.swf;

public class SFCharacterDie : MonoBehaviour
{
    public MovieClipBehaviour _movieClip;
    private bool isCheckPlaying = false;

    public MovieClipBehaviour movieClip
    {
        get
        {
            // The clip component is looked up once on first access and cached in _movieClip.
            if (_movieClip == null)
            {
                _movieClip = gameObject.GetComponent<MovieClipBehaviour>();
            }
            return _movieClip;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // After play, once the clip has stopped, the object is hidden and handed back to the pool.
        if (isCheckPlaying && !movieClip.movieClip.isPlaying)
        {
            NGUITools.SetActive(this.gameObject, false);
            CharacterPool.returnObj(this);
        }
    }

    public void play()
    {
        isCheckPlaying = true;
        NGUITools.SetActive(this.gameObject, true);
        // Restarts the clip from frame 1, so a reused object always plays the full clip.
        movieClip.movieClip.gotoAndPlay(1);
        isCheckPlaying = true;
    }

}
