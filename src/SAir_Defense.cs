/*
 * Prepares the air defense for display. With a zero initXY, it is placed at a height derived from
 * its tile count. Otherwise it is restored to initXY: its worker reference is cleared, its panel,
 * shadow, slider and obstacle are shown, ruins are hidden, and both range panels and any
 * Fence_const child are destroyed. Click and drag are then re-enabled. In both cases the object
 * ends up active with mapXY reset.
 */
using System;
using UnityEngine;

public class SAir_Defense : SBuilding
{
    public void initLocalPosition()
    {
        if (this.initXY == Vector3.zero)
        {
            // A tile count of 3 yields 777 - 63 = 714.
            int y = 777 - this.tiled._num * 21;
            this.transform.localPosition = new Vector3(0f, (float) y, 0f);
        }
        else
        {
            this.sfWorker = null;
            if (this.mainPanel != null)
            {
                NGUITools.SetActive(this.mainPanel.gameObject, true);
            }
            if (this.shadowSprite != null)
            {
                NGUITools.SetActive(this.shadowSprite.gameObject, true);
            }
            // The range panels are destroyed only on the restore path; initial placement keeps
            // them.
            if (this.rangePanel != null)
            {
                UnityEngine.Object.Destroy(this.rangePanel.gameObject);
            }
            if (this.minRangePanel != null)
            {
                UnityEngine.Object.Destroy(this.minRangePanel.gameObject);
            }
            if (this.slider != null)
            {
                NGUITools.SetActive(this.slider.gameObject, true);
            }
            Transform transform = base.transform.Find("Fence_const");
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            if (this.Obstacle != null)
            {
                NGUITools.SetActive(this.Obstacle, true);
            }
            if (this.ruinsSprite != null)
            {
                NGUITools.SetActive(this.ruinsSprite.gameObject, false);
            }
            this.transform.localPosition = this.initXY;
            this.isClick = true;
            this.isDrag = true;
        }
        NGUITools.SetActive(base.gameObject, true);
        this.mapXY = Vector2.zero;
    }
}
