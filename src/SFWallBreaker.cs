/*
 * Defines the Wall Breaker unit. init loads its level stats and role file, then runs the shared
 * setup. Its search runs at once rather than on a delay: it marks PATH_FINDING, takes the nearest
 * unit, and sets ATTACK and _target directly. Path points and arrival go through the shared
 * helpers. A single attack deals Cannonball damage and then kills the unit itself.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFWallBreaker : SFCharacter
{

    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter sa = new SubCharacter();
        sa.data = data.DCharacters.getByNameAndLvl("WallBreaker", lev);
        sa.pbFilePath = "characters/WallBreaker/role.pb";
        mAttr = sa;

        _init(lev, offense, defense);
    }
    
    // Process - attackers/collectors
    public override void doSearchTargert()
    {
        // A search already under way is not restarted.
        if (state == ESprite.State.PATH_FINDING)
        {
            return;
        }

        state = ESprite.State.PATH_FINDING;

        m_currNearestUnit = FPublic.getNearestUnit(this);

        if (m_currNearestUnit != null)
        {
            state = ESprite.State.ATTACK;
            _target = m_currNearestUnit;
        }
    }

    //when get points is done
    public override void onGetPathPoints(GameObject target, Vector3[] points)
    {
        _onGetPathPoints(target, points);
    }

    public override void finishPathFinding()
    {
        _finishPathFinding();
    }


    //Process - static methods
    public override void doAttack()
    {
        if (isDead)
        {
            return;
        }

        // A missing, dead or unreached target is dropped and a new search runs instead.
        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        role.resetAttackType();

        FPublic.playSound(mAttr.data.AttackEffect);

        _doTargetHurt(FBullet.Type.Cannonball);
        
        // The unit dies right after its one hit, so each Wall Breaker attacks only once.
        onDead();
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
