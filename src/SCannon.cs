/*
 * Positions a cannon on the town map and drives its facing animation through a dial of 12
 * directions. palyDial and palyAttack compute a direction into dial2 from the current position
 * toward a target. The turning variant of palyDial also sets the two neighbouring dials, so the
 * self-rescheduling idle loop ldle2 can sway between three poses. Every entry point that changes
 * the pose cancels ldle2 first, which keeps a single loop running. getAttackPoint then uses the
 * same dial2 to pick a matching child of attackPoints.
 */
using System;

public class SCannon : SBuilding
{
    /// <summary>
    /// dial1 and dial3 are the neighbours of dial2 on the 1 to 12 wrap, and only the turning branch
    /// of palyDial sets them.
    /// </summary>
    private int dial1;

    private int dial2;

    private int dial3;

    public UnityEngine.GameObject attackPoints;

    public MovieClipBehaviour movie;

    /// <summary>
    /// count runs from 1 to 3 and selects dial1, dial2 or dial3 in ldle2; isbool says whether count
    /// is still climbing.
    /// </summary>
    private int count = 1;

    private bool isbool = true;

    public void initLocalPosition()
    {
        // With a zero initXY the building is placed at x 0 with a y taken from tiled._num, e.g. 3
        // gives 777 - 63 = 714. Otherwise the display pieces are reset and the building goes to
        // initXY.
        if (initXY == UnityEngine.Vector3.zero)
        {
            int num = 777 - tiled._num * 21;
            base.transform.localPosition = new UnityEngine.Vector3(0f, (float)num, 0f);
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
                UnityEngine.Object.Destroy(rangePanel.gameObject);
            }
            if (minRangePanel != null)
            {
                UnityEngine.Object.Destroy(minRangePanel.gameObject);
            }
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, true);
            }
            UnityEngine.Transform transform = base.transform.Find("Fence_const");
            if (transform != null)
            {
                UnityEngine.Object.Destroy(transform.gameObject);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, true);
            }
            if (ruinsSprite != null)
            {
                NGUITools.SetActive(ruinsSprite.gameObject, false);
            }
            if (movie != null)
            {
                NGUITools.SetActive(movie.gameObject, false);
            }
            base.transform.localPosition = initXY;
            isClick = true;
            isDrag = true;
        }
        NGUITools.SetActive(base.gameObject, true);
        mapXY = UnityEngine.Vector2.zero;
    }

    public void palyDial(bool turn, UnityEngine.Vector2 to, bool attack = false)
    {
        count = 1;
        isbool = true;
        dial2 = Utl.getMoveDirectionDial(base.transform.localPosition, to);
        if (!attack)
        {
            // Without attack the direction is turned by half the 12-step dial, e.g. 9 becomes 15
            // and wraps to 3.
            dial2 += 6;
            dial2 = ((dial2 <= 12) ? dial2 : (dial2 - 12));
        }
        if (turn)
        {
            CancelInvoke("ldle2");
            // The neighbours wrap at the ends: a dial2 of 1 gives dial1 12, and a dial2 of 12
            // gives dial3 1.
            dial1 = dial2 - 1;
            dial1 = ((dial1 >= 1) ? dial1 : 12);
            dial3 = dial2 + 1;
            dial3 = ((dial3 <= 12) ? dial3 : 1);
            // ldle2 advances count before it picks a pose, so the first pose is dial2 as count
            // goes from 1 to 2.
            ldle2();
        }
        else
        {
            // Cancelling the loop stops the sway, and the cannon holds the single dial2 pose.
            CancelInvoke("ldle2");
            this.sRole.ldle(dial2);
        }
    }

    public UnityEngine.Vector3 getAttackPoint()
    {
        // A dial2 of 4 looks up a child named point_4; if there is no such child, the cannon's own
        // local position is returned.
        string name = "point_" + dial2;
        UnityEngine.Transform transform = attackPoints.transform.FindChild(name);
        if (transform != null)
        {
            return transform.localPosition;
        }
        return base.transform.localPosition;
    }

    public void palyDial2()
    {
        this.sRole.ldle(dial2);
    }

    public void palyAttack(UnityEngine.Vector2 to)
    {
        CancelInvoke("ldle2");
        dial2 = Utl.getMoveDirectionDial(base.transform.localPosition, to);
        this.sRole.attack(dial2);
    }

    private void ldle2()
    {
        // Starting from count 1 with isbool true, count runs 2, 3, 2, 1, 2, 3 and so on, turning
        // around at each end.
        if (count < 3 && isbool)
        {
            count++;
            isbool = ((count >= 3) ? false : true);
        }
        else
        {
            count--;
            isbool = ((count <= 1) ? true : false);
        }
        switch (count)
        {
            case 1:
                this.sRole.ldle(dial1);
                break;
            case 2:
                this.sRole.ldle(dial2);
                break;
            case 3:
                this.sRole.ldle(dial3);
                break;
        }
        // Each step reschedules itself after a random whole number of seconds, which is why every
        // caller uses CancelInvoke before it starts or replaces the loop.
        int num = Toolkit.NumEx.NextInt(1, 5);
        Invoke("ldle2", (float)num);
    }
}
