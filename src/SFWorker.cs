/*
 * Defines a worker that walks to a building and keeps moving between work points around it until
 * sent home. The parameterless init sets up idle state, a hidden life bar, a role with the
 * finishGridAn callback, and a path follower with speed 50 and a 20 arrive distance. gotoWork sets
 * the target and moves at once. After arrival, each doAttack turns the worker toward the target,
 * and chgWorkPoint is scheduled to send it on again after 3 s. finishWork and goHome cancel that
 * cycle.
 */
using UnityEngine;
using Business;

using Toolkit;

public class SFWorker : SFCharacter
{
    public SWorker_Building worker_Building;

    private bool isTimer = false;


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

        // finishGridAn is handed to the role as its only callback.
        role.init("", 1, null, new CallbackNoneParam(finishGridAn));

        aiPath.init(null, OnMove, OnArriveTarget);
	    
        arriveDistance = 20f;
        aiPath.endReachedDistance = arriveDistance;
	    aiPath.speed = 50;

        setDepth();

        isFinishInit = true;
    }
    
    //Process - attackers/collectors
    
    public void gotoWork(SFUnit target)
    {
        aiPath.OnArrive = OnArriveTarget;
	    
        state = ESprite.State.ATTACK;
        this.target = target;
	    
        // Moves right away rather than waiting for the 3 s cycle.
        chgWorkPoint();
    }
    
    
    public void finishWork()
    {
        stopPathFinding();
        CancelInvoke("chgWorkPoint");
	    
        releasPathManger();
    }
    
    
    public void goHome(Vector3 homePos, AICallback arriveCallback)
    {
        // Cancels the work cycle first, so a pending chgWorkPoint cannot redirect the worker away
        // from home.
        CancelInvoke("chgWorkPoint");
        aiPath.OnArrive = arriveCallback;
        aiPath.SearchPathWithJump(homePos);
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
    
    
    private void chgWorkPoint()
    {
	    
        // The target is cast to SMapUnit, so it must be one. When it has an fc, the worker heads
        // to its fenceConstPoint; otherwise it heads to the usual arrive point.
        if(((SMapUnit)target).fc!=null)
        {
            aiPath.SearchPathWithJump(((SMapUnit)target).fc.fenceConstPoint.position);
        }
        else
        {
            aiPath.SearchPathWithJump(getTargetArrivePoint(target));
        }
        MoveNow();
	    
        // Clearing the flag after each move lets doAttack schedule the next 3 s hop.
        isTimer = false;
    }
    
    public override void doAttack()
    {
        if (!isArriveTarget)
        {
            return;
        }
	    
        // Only one chgWorkPoint is pending at a time: doAttack at t = 0 schedules t = 3, and calls
        // at t = 1 or 2 skip this.
        if (!isTimer)
        {
            isTimer = true;
            this.Invoke("chgWorkPoint", 3);
        }
        
        attackDirec();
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
