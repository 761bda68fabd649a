// Stands in for uniSWF's display list (pumpkin.display): no SWF is read; every clip is blank, with
// a frame clock (see MovieClip) so the code that waits for a clip's last frame carries on.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using pumpkin.events;

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        public DisplayObjectContainer parent;
        // Blank clips have no measured size.
        public float width;
        public float height;
        public float scaleX = 1f;
        public float scaleY = 1f;
    }

    public class InteractiveObject : DisplayObject { }

    public class DisplayObjectContainer : InteractiveObject
    {
        private List<DisplayObject> children = new List<DisplayObject>();

        public int numChildren { get { return children.Count; } }

        // As in Flash, adding a child takes it away from its previous container.
        public DisplayObject addChild(DisplayObject child)
        {
            if (child.parent != null)
            {
                child.parent.children.Remove(child);
            }
            child.parent = this;
            children.Add(child);
            return child;
        }

        public DisplayObject getChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }

        public void removeAllChildren()
        {
            foreach (DisplayObject c in children)
            {
                c.parent = null;
            }
            children.Clear();
        }
    }

    public class Sprite : DisplayObjectContainer { }

    /// <summary>The container a MovieClipBehaviour shows its clips in.</summary>
    public class Stage : DisplayObjectContainer
    {
        internal object owner;
    }

    /// <summary>
    /// A blank timeline of FRAMES frames per symbol. Frames are numbered 1..totalFrames. While it
    /// plays, each frame step dispatches ENTER_FRAME; on the last frame a looping clip wraps to 1 and
    /// a non-looping one stops there.
    /// </summary>
    public class MovieClip : Sprite
    {
        public const int FRAMES = 10;

        public string swfUri;
        private string symbol;
        private int frame = 1;
        private bool playing = true;
        private float pending;
        private float lastTick = -1f;

        public bool looping;

        public MovieClip() { }

        public MovieClip(string swfUri, string symbolName)
        {
            this.swfUri = swfUri;
            symbol = symbolName;
        }

        public int totalFrames { get { return FRAMES; } }

        public int currentFrame
        {
            get { return frame; }
            set { frame = value; }
        }

        public bool isPlaying { get { return playing; } }

        public string getSymbolName() { return symbol; }

        public void setSymbolName(string symbolName)
        {
            if (symbol != symbolName)
            {
                symbol = symbolName;
                frame = 1;
                pending = 0f;
            }
        }

        public void setFrame(int f)
        {
            frame = System.Math.Max(1, System.Math.Min(f, FRAMES));
        }

        public void gotoAndPlay(int f)
        {
            setFrame(f);
            pending = 0f;
            playing = true;
        }

        public void gotoAndStop(int f)
        {
            setFrame(f);
            playing = false;
        }

        public void play()
        {
            // A finished one-shot clip starts again from its first frame.
            if (!looping && frame >= FRAMES)
            {
                frame = 1;
            }
            pending = 0f;
            playing = true;
        }

        public void stop() { playing = false; }

        public void stopAll() { stop(); }

        /// <summary>1 plays, 0 stops.</summary>
        public void setPlayState(int state)
        {
            if (state != 0) play(); else stop();
        }

        /// <summary>Advances the clock by dt seconds at fps; called by the behaviour that shows the
        /// clip, at most once per engine frame even when several behaviours show it.</summary>
        internal void tick(float dt, float fps)
        {
            if (lastTick == Time.time)
            {
                return;
            }
            lastTick = Time.time;
            if (!playing)
            {
                return;
            }
            pending += dt * fps;
            // A very long frame does not replay more than a few loops of events.
            if (pending > 4 * FRAMES)
            {
                pending = 4 * FRAMES;
            }
            while (pending >= 1f && playing)
            {
                pending -= 1f;
                if (frame >= FRAMES)
                {
                    frame = 1;
                }
                else
                {
                    frame++;
                }
                if (frame >= FRAMES && !looping)
                {
                    playing = false;
                }
                dispatchEvent(new CEvent(CEvent.ENTER_FRAME));
            }
        }
    }

    /// <summary>
    /// A clip loaded from a downloaded .swf (file:// URL): on the next frame it dispatches COMPLETE if
    /// the file is there, or ErrorEvent.ERROR if it is not (other URLs are never fetched: ERROR).
    /// </summary>
    public class WWWMovieClip : MovieClip
    {
        public WWWMovieClip(string url, string symbolName) : base(url, symbolName)
        {
            bool found = url != null && url.StartsWith("file://") && File.Exists(url.Substring("file://".Length));
            Engine.Post(delegate
            {
                if (found)
                {
                    dispatchEvent(new CEvent(CEvent.COMPLETE));
                }
                else
                {
                    dispatchEvent(new ErrorEvent(ErrorEvent.ERROR));
                }
            });
        }
    }
}

namespace pumpkin { internal static class Placeholder { } }
namespace pumpkin.text { internal static class Placeholder { } }
namespace pumpkin.tmx { internal static class Placeholder { } }
