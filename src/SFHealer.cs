/*
 * Defines the Healer unit, which targets friendly characters rather than enemies. A repeating
 * search loop, started after waitTime, runs only in fight or playBack mode. Each pass picks the
 * unit with the worst health. finishPathFinding sets ATTACK only if that unit is below its max
 * hitpoints and moves toward it only when it is out of range. On arrival, doAttack fires a
 * HealerEnergy bullet while the target is still injured and goes back to IDLE once it is at full
 * health.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFHealer : SFCharacter
{
    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter sa = new SubCharacter();
        sa.data = data.DCharacters.getByNameAndLvl("Healer", lev);
        sa.pbFilePath = "characters/Healer/role.pb";
        mAttr = sa;

        _init(lev, offense, defense);
    }

    // Process - attackers/collectors
    public override void doSearchTargert()
    {
        Invoke("_doSearchTargert", waitTime);
    }

    public void _doSearchTargert()
    {
        // Outside fight and playBack modes, or once dead, the loop stops without rescheduling
        // until doSearchTargert is called again.
        if (((GLVar.currMode != GLVar.Mode.fight) && (GLVar.currMode != GLVar.Mode.playBack)) || isDead)
        {
            return;
        }

        tempTarget = null;

        // The unit with the worst health, not the nearest one, becomes the candidate target.
        m_NearestUnit = FPublic.getBadestHealthChar(this);
        if (m_NearestUnit != null)
        {
            tempTarget = m_NearestUnit.gameObject;
            this.finishPathFinding();
        }

        CancelInvoke("_doSearchTargert");
        // Reschedules itself every AttackSpeed / 800 seconds, for example AttackSpeed 1200 gives
        // 1.5 s. CancelInvoke first drops any pending call, so right after this only one search is
        // queued.
        Invoke("_doSearchTargert", (float)mAttr.data.AttackSpeed / 800f);
    }

    //when get points is done
    public override void onGetPathPoints(GameObject target, Vector3[] points)
    {
        _onGetPathPoints(target, points);
    }

    public override void finishPathFinding()
    {

        if (tempTarget != null)
        {
            // onRelieve is sent only when the target really changes, so re-picking the same unit
            // leaves it alone.
            if (target != null && tempTarget.GetComponent<SFUnit>() != target)
            {
                target.onRelieve();
            }

            target = tempTarget.GetComponent<SFUnit>();

            // Heals only injured units: below max Hitpoints means ATTACK, full health means IDLE.
            // The cast assumes the chosen unit is an SFCharacter.
            if (((SFCharacter)target).mAttr.data.Hitpoints != target.currHitpoints)
            {
                state = ESprite.State.ATTACK;
            }
            else
            {
                state = ESprite.State.IDLE;
            }

            // Only moves when out of attack range; otherwise arrival is handled at once through
            // finishMoveToTarget.
            if (!inAttackRange(target))
            {
                Vector3 pos = getTargetArrivePoint(target);

                UpdateRun(pos);

                reposition.repositionNow(pos, speed, arriveDistance, new CallbackWithParam(onMoveToTarget), new CallbackWithParam(this.finishMoveToTarget), true);
            }
            else
            {
                finishMoveToTarget(null);
            }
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

        // Arrival counts only in ATTACK state, so a full-health target never sets isArriveTarget
        // or turns the healer toward it.
        if (state == ESprite.State.ATTACK)
        {
            isArriveTarget = true;
            attackDirec();
        }
    }

    //Process - static methods
    public override void doAttack()
    {

        // A null target skips the hitpoint check by short-circuit and falls through to the null
        // test below; a target at full health sends the healer to IDLE.
        if (isDead || !isArriveTarget || (target != null && ((SFCharacter)target).mAttr.data.Hitpoints == target.currHitpoints))
        {
            state = ESprite.State.IDLE;
            
            return;
        }


        if (target == null || target.isDead)
        {
            target = null;
            return;
        }

        role.resetAttackType();

        // One bullet per attack, fired from the role's local position with a random offset.
        FBullet bullet = SCfg.self.bulletPool.borrowObject();
        float dx = NumEx.NextInt(-10, 10);
        float dy = NumEx.NextInt(-10, 10);
        bullet.fire(FBullet.Type.HealerEnergy, this, _target, 0f, false, new CallbackWithParam(this.onFinishAttack),
            this.role.transform.localPosition, new Vector2(dx, dy), 1.5f);
        FPublic.playSound(mAttr.data.AttackEffect);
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
