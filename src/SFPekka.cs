/*
 * Defines the PEKKA unit, which loads its level stats and role file and then runs the shared
 * SFCharacter setup. The search keeps any live, non-wall target and otherwise calls the shared
 * search with false. Path finding, arrival and the event hooks forward to the base helpers. An
 * attack resets the role's attack type, plays the sound and deals damage through _doTargetHurt
 * with the arrow type.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFPekka : SFCharacter
{

    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter sa = new SubCharacter();
        sa.data = data.DCharacters.getByNameAndLvl("PEKKA", lev);
        sa.pbFilePath = "characters/PEKKA/role.pb";
        mAttr = sa;

        _init(lev, offense, defense);
    }

    // Process - attackers/collectors
    public override void doSearchTargert()
    {
        // The search only runs when the target is absent, dead, or a wall.
        if ((_target != null) && !_target.isDead && !_target.isWall)
        {
            return;
        }

        _doSearchTargert();
    }

    public void _doSearchTargert()
    {
        _doSearchTargert(false);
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

    public override void doAttack()
    {
        if (isDead)
        {
            return;
        }

        // When the target is gone, dead or not yet reached, it is cleared and the search runs
        // again in place of the attack.
        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        role.resetAttackType();

        FPublic.playSound(mAttr.data.AttackEffect);

        _doTargetHurt(FBullet.Type.arrow);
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
