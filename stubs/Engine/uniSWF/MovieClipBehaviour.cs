// Stands in for uniSWF's MovieClipBehaviour (global namespace, as the code uses it): the component
// that shows a clip of a .swf symbol on its stage. Its Update runs the frame clock of every clip on
// its stage (see pumpkin.display.MovieClip) at `fps` frames a second.
using UnityEngine;
using pumpkin.display;

public class MovieClipBehaviour : MonoBehaviour
{
    public float fps = 20f;
    public Color colorTransform = new Color(1f, 1f, 1f, 1f);

    private string swfUri;
    private string _symbolName;
    private bool _loop;
    private Stage _stage;
    private MovieClip _movieClip;

    /// <summary>The clip of `symbolName`; each behaviour has its own, also after Instantiate.</summary>
    public MovieClip movieClip
    {
        get { ensureClip(); return _movieClip; }
    }

    public Stage stage
    {
        get { ensureClip(); return _stage; }
    }

    public string symbolName
    {
        get { return _symbolName; }
        set { _symbolName = value; movieClip.setSymbolName(value); }
    }

    public bool loop
    {
        get { return _loop; }
        set { _loop = value; movieClip.looping = value; }
    }

    public int currentFrame
    {
        get { return movieClip.currentFrame; }
    }

    public void setUri(string uri)
    {
        swfUri = uri;
        movieClip.swfUri = uri;
    }

    private void ensureClip()
    {
        // A stage copied from another behaviour (a cloned prefab) is replaced by a fresh one.
        if (_stage != null && _stage.owner == (object)this)
        {
            return;
        }
        _stage = new Stage();
        _stage.owner = this;
        _movieClip = new MovieClip(swfUri, _symbolName);
        _movieClip.looping = _loop;
        _stage.addChild(_movieClip);
    }

    private void Update()
    {
        ensureClip();
        float dt = Time.deltaTime;
        _movieClip.tick(dt, fps);
        for (int i = 0; i < _stage.numChildren; i++)
        {
            MovieClip mc = _stage.getChildAt(i) as MovieClip;
            if (mc != null && mc != _movieClip)
            {
                mc.tick(dt, fps);
            }
        }
    }
}

namespace pumpkin.swf { internal static class Placeholder { } }
