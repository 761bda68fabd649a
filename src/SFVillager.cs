/*
 * Defines a villager that wanders between defense buildings and takes no part in combat. The
 * parameterless init, not the three-argument one, sets it up: idle state, hidden life bar, a plain
 * role, and a path follower with speed 50 and a 0.05 arrive distance. init then starts the working
 * loop. Every 7 s working sends it to a random building, and after eleven trips it walks back to
 * the town hall and finishWork stops it. The combat hooks are empty.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFVillager : SFCharacter
{
    private int workingTimes = 0;

    public override void init(int lev, FOffense offense, FDefense defense)
    {
    }

    public void init()
    {
        state = ESprite.State.IDLE;
        isCanJump = true;

        ProgressBar_Life.gameObject.SetActive(false);
        preDirec = Utl.Direction.none;
        currDirec = Utl.Direction.back;
        lvl = 1;

        // Role is set up with an empty name, level 1 and no callbacks.
        role.init("", 1, null, null);

        aiPath.init(null, OnMove, OnArriveTarget);
        arriveDistance = 0.05f;

        aiPath.endReachedDistance = arriveDistance;
        aiPath.speed = 50;

        setDepth();

        isFinishInit = true;

        working();
    }

    public void working()
    {
        // workingTimes starts at 0 and rises after each trip, so trips run while it is 0 to 10 and
        // the twelfth call, at 11, sends the villager home.
        if (workingTimes > 10)
        {
            goHome(GLVar.town_Hall.transform.position, finishWork);

            return;
        }
        // With no buildings the loop ends here, since nothing is rescheduled.
        if (SCfg.self.battle.defense.buildings.Count == 0)
        {
            return;
        }

        int indx = NumEx.NextInt(0, SCfg.self.battle.defense.buildings.Count);

        SFUnit target = (SFUnit)SCfg.self.battle.defense.buildings[indx];

        gotoWork(target);

        workingTimes++;

        Invoke("working", 7f);
    }
    
    public void gotoWork(SFUnit target)
    {
        // OnArrive is restored here because goHome replaces it with its own callback.
        aiPath.OnArrive = OnArriveTarget;

        state = ESprite.State.ATTACK;
        this.target = target;

        startPathFinding(getTargetArrivePoint(target));

        MoveNow();
    }

    /// <summary>
    /// The object parameter lets this serve as goHome's arrival callback; it stops movement, the
    /// loop and the path manager.
    /// </summary>
    public void finishWork(object obj = null)
    {
        stopPathFinding();
        CancelInvoke("working");

        releasPathManger();
    }

    public void goHome(Vector3 homePos, AICallback arriveCallback)
    {
        CancelInvoke("working");
        aiPath.OnArrive = arriveCallback;

        startPathFinding(homePos);

        MoveNow();
    }

    //when get points is done
    public override void onGetPathPoints(GameObject itarget, Vector3[] points)
    {
        _onGetPathPoints(itarget, points);
    }

    public override void finishPathFinding()
    {
        _finishPathFinding();
    }

    public override Vector3 getTargetArrivePoint(SFUnit target)
    {
        return _getTargetArrivePoint(target);
    }

    public override void doAttack()
    {
        if (!isArriveTarget)
        {
            return;
        }
    }

    public override void doSearchTargert()
    {
    }

    public override void onBeTarget(SFUnit unit)
    {
    }

    public override void onDead()
    {
    }

    public override void onHurt(int hurt, bool isSpell = false)
    {
    }

    public override void onNear()
    {
    }

    public override void onRelieve()
    {
    }

    public override void onSight()
    {
    }

    public override void onTick()
    {
    }
}
