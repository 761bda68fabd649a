/*
 * Defines the Dragon unit. init loads the level's stats and role file and then runs the shared
 * setup. A search runs after a delay through Invoke and picks the nearest unit. finishPathFinding
 * makes that unit the target and moves toward it with a reposition move, and the move's end
 * callback reports arrival. doAttack then fires a volley of fireballs from a fire point chosen by
 * the facing direction, and most other hooks forward to the shared SFCharacter helpers.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFDragon : SFCharacter
{
    /// <summary>
    /// Six fire points, one per facing direction, chosen by getFirePoint when a volley starts.
    /// </summary>
    public Transform firePointLeft;
    public Transform firePointLeftUp;
    public Transform firePointLeftDown;
    public Transform firePointRight;
    public Transform firePointRightUp;
    public Transform firePointRightDown;

    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter sa = new SubCharacter();
        sa.data = data.DCharacters.getByNameAndLvl("Dragon", lev);
        sa.pbFilePath = "characters/Dragon/role.pb";
        mAttr = sa;

        _init(lev, offense, defense);
    }

    // Process - attackers/collectors
    public override void doSearchTargert()
    {        
        // The search is delayed by waitTime, so this returns at once and the work happens in
        // _doSearchTargert.
        Invoke("_doSearchTargert", waitTime);
    }

    public void _doSearchTargert()
    {
        // A live target that is not a wall is kept, so a new search only happens when there is no
        // target, it died, or it is a wall.
        if ((_target != null) && !_target.isDead && !_target.isWall)
        {
            return;
        }

        tempTarget = null;
        state = ESprite.State.PATH_FINDING;

        // If a nearest unit exists it becomes tempTarget and is taken up at once; with none, the
        // dragon goes back to IDLE.
        m_NearestUnit = FPublic.getNearestUnit(this);
        if (m_NearestUnit != null)
        {
            tempTarget = m_NearestUnit.gameObject;
            this.finishPathFinding();
        }
        else
        {
            state = ESprite.State.IDLE;
        }
    }

    //when get points is done
    public override void onGetPathPoints(GameObject target, Vector3[] points)
    {
        _onGetPathPoints(target, points);
    }

    public override void finishPathFinding()
    {

        // Does nothing when the search found no unit.
        if (tempTarget != null)
        {
            state = ESprite.State.ATTACK;

            // The old target gets onRelieve before it is replaced.
            if (target != null)
            {
                target.onRelieve();
            }

            target = tempTarget.GetComponent<SFUnit>();

            Vector3 pos = getTargetArrivePoint(target);

            UpdateRun(pos);

            // onMoveToTarget only refreshes depth during the move; finishMoveToTarget clears
            // isMoveNow and reports arrival through OnArriveTarget.
            reposition.repositionNow(pos, speed, arriveDistance, new CallbackWithParam(onMoveToTarget), new CallbackWithParam(this.finishMoveToTarget), true);
        }
    }

    private void onMoveToTarget(object obj)
    {
        setDepth();
    }

    private void finishMoveToTarget(object obj)
    {
        reposition.isMoveNow = false;
        setDepth();

        OnArriveTarget(null);
    }

    //Process - static methods
    public override void doAttack()
    {
        if (isDead)
        {
            return;
        }

        // A missing, dead or not-yet-reached target is dropped, and a new delayed search starts
        // instead of an attack.
        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        // Five fireballs per volley, each given i * 0.1 (0, 0.1 … 0.4) and its own random offset.
        // Only the first reports to onFinishAttack; the other four go to finishAttack, which just
        // returns them to the bullet pool.
        for (int i = 0; i < 5; i++)
        {
            FBullet bullet = SCfg.self.bulletPool.borrowObject();
            float dx = NumEx.NextInt(-10, 10);
            float dy = NumEx.NextInt(-10, 10);
            Vector3 vs = getFirePoint();
            if (i == 0)
            {
                bullet.fire(FBullet.Type.fireball, this, _target, i * 0.1f, false, new CallbackWithParam(this.onFinishAttack),
                vs, new Vector2(dx, dy), 1.5f);
            }
            else
            {
                bullet.fire(FBullet.Type.fireball, this, _target, i * 0.1f, false, new CallbackWithParam(this.finishAttack),
                vs, new Vector2(dx, dy), 1.5f);
            }
           
        }
        // One attack sound per volley, not one per bullet.
        FPublic.playSound(mAttr.data.AttackEffect);
    }

    private void finishAttack(object obj)
    {
        FBullet bullet = (FBullet)obj;
        SCfg.self.bulletPool.returnObject(bullet);
    }

    /// <summary>
    /// Returns the local position of the fire point that matches currDirec.
    /// </summary>
    private Vector3 getFirePoint()
    {
        switch (currDirec)
        {
            case Utl.Direction.right:
                return firePointRight.localPosition;
            case Utl.Direction.left:
                return firePointLeft.localPosition;

            case Utl.Direction.rightForward:
                return firePointRightUp.localPosition;
            case Utl.Direction.leftForward:
                return firePointLeftUp.localPosition;

            case Utl.Direction.rightBack:
                return firePointRightDown.localPosition;
            case Utl.Direction.leftBack:
                return firePointLeftDown.localPosition;
            default:
                // Any other direction, such as none, falls back to the role's own local position.
                return role.transform.localPosition;
        }
    }

    public override void onDead()
    {
        _onDead(true);
    }


    public override void onHurt(int hurt, bool isSpell = false)
    {
        _onHurt(hurt);
    }

    public override void onNear()
    {
        _onNear();
    }

    public override void onSight()
    {
        _onSight();
    }

    public override void onTick()
    {
        _onTick();
    }

    public override void onBeTarget(SFUnit unit)
    {
        _onBeTarget(unit);
    }

    public override Vector3 getTargetArrivePoint(SFUnit target)
    {
        return _getTargetArrivePoint(target);
    }

    public override void onRelieve()
    {
        _onRelieve();
    }

}
