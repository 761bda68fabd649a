/*
 * Restores a wizard-tower-type building and turns its roles toward a point. palyDial(to) and
 * palyAttack(to) each compute a direction with Utl.getMoveDirection2, store it in dial2, and play
 * idle or attack on every role. palyDial2() replays idle with whatever dial2 holds.
 */
using UnityEngine;
using Toolkit;
using data;

public class SWizard_Tower : SBuilding
{
    /// <summary>
    /// Last direction set by palyDial(to) or palyAttack(to); it stays forward until either one
    /// runs.
    /// </summary>
    Utl.Direction dial2 = Utl.Direction.forward;
    public void initLocalPosition()
    {
        if (initXY == Vector3.zero)
        {
            // For 5 tiles the parked y is 777 - 105 = 672.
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
            // Range panels are destroyed rather than hidden, so later restores find them null and
            // skip this step.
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
        }
        NGUITools.SetActive(this.gameObject, true);
        mapXY = Vector2.zero;
    }
    public void palyDial(Vector2 to)
    {
        // Arguments are (to, own position), the reverse of palyAttack(to), which passes (own
        // position, to).
        dial2 = Utl.getMoveDirection2(to, this.transform.localPosition);
        foreach (SRole v in sRoles) 
        {
            v.playAction(dial2,ERole.Action.idle);
        }
    }
    public void palyDial2()
    {
        foreach (SRole v in sRoles)
        {
            v.playAction(dial2,ERole.Action.idle);
        }
    }

    public void palyAttack(Vector2 to)
    {
        dial2 = Utl.getMoveDirection2(this.transform.localPosition, to);
        foreach (SRole v in sRoles)
        {
            v.playAction(dial2,ERole.Action.attack);
        }
    }
}
