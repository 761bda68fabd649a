/*
 * Tracks how many units a housing building holds and shows a full prompt once it reaches capacity.
 * The nowNum and maxNum setters both store their value and re-check the prompt, so either may
 * change in any order. point returns a random child of standingPanel. initLocalPosition() either
 * parks the building or restores it and zeroes its counters.
 */
using System.Collections;
using UnityEngine;

public class STroop_Housing : SBuilding
{
    public int _maxNum;
    public int _nowNum;
    public int count;
    public Hashtable countIDs = new Hashtable();
    public UIPanel standingPanel;

    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // y = 777 - 21 × tiled._num, for example 735 for 2 tiles.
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
            // Both setters run here, and because 0 >= 0 they show the full prompt; the explicit
            // hide below is what leaves it off.
            maxNum = 0;
            nowNum = 0;
            count = 0;
            countIDs.Clear();
            if (promptPanel != null)
            {
                NGUITools.SetActive(promptPanel.gameObject, false);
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

    /// <summary>
    /// Returns null when standingPanel is missing or has no children. Otherwise it returns the
    /// child at an index from Toolkit.NumEx.NextInt between 0 and childCount - 1.
    /// </summary>
    public Transform point
    {
        get
        {
            if (standingPanel == null || standingPanel.transform.childCount == 0)
            {
                return null;
            }
            int getPanelChildIndex = Toolkit.NumEx.NextInt(0, standingPanel.transform.childCount - 1);
            return standingPanel.transform.GetChild(getPanelChildIndex);
        }
    }

    public int nowNum
    {
        get
        {
            return this._nowNum;
        }
        set
        {
            this._nowNum = value;
            if (promptPanel != null)
            {
                // Full means nowNum has reached maxNum: with maxNum 20, nowNum 20 shows the prompt
                // and 19 hides it.
                if (this._nowNum >= maxNum)
                {
                    promptPanel.label.text = data.DTexts.getStrByTid("TID_BUILDING_TEXT_FULL");
                    NGUITools.SetActive(promptPanel.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(promptPanel.gameObject, false);
                }
            }
        }
    }

    public int maxNum
    {
        get
        {
            return this._maxNum;
        }
        set
        {
            this._maxNum = value;
            if (promptPanel != null)
            {
                // Same check as in nowNum's setter, so lowering maxNum to 15 while nowNum is 16
                // shows the full prompt.
                if (this._nowNum >= maxNum)
                {
                    promptPanel.label.text = data.DTexts.getStrByTid("TID_BUILDING_TEXT_FULL");
                    NGUITools.SetActive(promptPanel.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(promptPanel.gameObject, false);
                }
            }
        }
    }
}
