/*
 * Controls when a Tesla-type defence building is visible and how its roles animate. show() turns
 * on the main panel, shadow and turf, sets isShow, then calls palyAttack(). On that second pass
 * isShow is true, so palyAttack() activates every role in sRoles and calls attack on it.
 * palyDial() calls ldle on sRole and deactivates every role. hide() clears isShow, so the next
 * palyAttack() goes through show() again.
 */
using UnityEngine;
using Toolkit;
using data;

public class STesla_Tower : SBuilding
{
    /// <summary>
    /// Guards show() and picks palyAttack()'s branch; cleared by hide() and by initLocalPosition()
    /// when it restores the building.
    /// </summary>
    private bool isShow;
    public MovieClipBehaviour movie;

    public void palyDial()
    {
        sRole.ldle();
        foreach (SRole role in sRoles)
        {
            NGUITools.SetActive(role.gameObject, false);
        }
    }

    public void palyAttack()
    {
        if (!isShow)
        {
            show();
        }
        else
        {
            foreach (SRole sRole in sRoles)
            {
                NGUITools.SetActive(sRole.gameObject, true);
                sRole.attack();
            }
        }
       
    }

    public void show()
    {
        if (!isShow)
        {
            NGUITools.SetActive(mainPanel.gameObject, true);
            NGUITools.SetActive(shadowSprite.gameObject, true);
            NGUITools.SetActive(turfSprite.gameObject, true);
            // isShow must be set before palyAttack() runs, so that call takes the attack branch
            // instead of re-entering show() again and again.
            isShow = true;
			sRole.show();
            palyAttack();
        }
    }

    public void hide()
    {
        isShow = false;
        NGUITools.SetActive(mainPanel.gameObject, false);
        NGUITools.SetActive(shadowSprite.gameObject, false);
        // These last writes decide the final state: turf and shadow stay visible while cooldown is
        // positive and are hidden otherwise.
        if (stBuilding.cooldown > 0L)
        {
            NGUITools.SetActive(turfSprite.gameObject, true);
            NGUITools.SetActive(shadowSprite.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(turfSprite.gameObject, false);
            NGUITools.SetActive(shadowSprite.gameObject, false);
        }
    }

    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // Example: tiled._num = 3 gives y = 777 - 63 = 714.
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
            if (rangePanel != null)
            {
                Destroy(rangePanel.gameObject);
            }
            if (minRangePanel != null)
            {
                Destroy(minRangePanel.gameObject);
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
            isShow = false;
        }
        NGUITools.SetActive(this.gameObject, true);
        mapXY = Vector2.zero;
    }
}
