/*
 * Restores a worker building and tracks whether its worker is asleep or idle. Setting sleep also
 * shows or hides the movie object to match. getSleepWorKer() scans GLVar.workers for the first
 * building whose _Idle flag equals the argument.
 */
using UnityEngine;

public class SWorker_Building : SBuilding
{
    /// <summary>
    /// Writing _sleep directly skips the movie toggle that the sleep setter performs.
    /// </summary>
    public bool _sleep = true;
    public bool _Idle = true;
    public MovieClipBehaviour movie;

    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // Example: 3 tiles park it at y = 714.
            int num = 777 - 21 * tiled._num;
            this.transform.localPosition = new Vector3(0f, num, 0f);
        }
        else
        {
            sfWorker = null;
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, true);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, true);
            }
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, true);
            }
            Transform transform = this.transform.Find("Fence_const");
            if (transform != null)
            {
                Destroy(transform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            this.transform.localPosition = initXY;
            isClick = true;
            isDrag = true;
        }
        NGUITools.SetActive(this.gameObject, true);
        mapXY = Vector2.zero;
    }

    public bool sleep
    {
        get
        {
            return this._sleep;
        }
        set
        {
            this._sleep = value;
            // movie must be assigned before sleep is set.
            NGUITools.SetActive(this.movie.gameObject, this._sleep);
        }
    }

    /// <summary>
    /// 获取工人
    /// </summary>
    public static SWorker_Building getSleepWorKer(bool _Idle)
    {
        // Matches on _Idle, not on sleep, and returns null when no worker matches.
        foreach (SWorker_Building v in GLVar.workers)
        {
            if (v._Idle == _Idle)
            {
                return v;
            }
        }
        return null;
    }
}
