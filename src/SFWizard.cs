/*
 * Defines the Wizard unit. init loads the Wizard row for the level and the role file, then runs
 * the shared setup. A live, non-wall target is kept, and otherwise the shared search runs with
 * false. On each attack it plays a smoke effect at its own position and fires through _doAttack
 * with the wizard projectile type and a value of 2.
 */
using UnityEngine;
using Business;
using System;

using Toolkit;

public class SFWizard : SFCharacter
{

    public override void init(int lev, FOffense offense, FDefense defense)
    {
        SubCharacter sa = new SubCharacter();
        sa.data = data.DCharacters.getByNameAndLvl("Wizard", lev);
        sa.pbFilePath = "characters/Wizard/role.pb";
        mAttr = sa;

        _init(lev, offense, defense);
    }
    
    // Process - attackers/collectors
    public override void doSearchTargert()
    {
        // New searches only happen when the target is missing, dead, or a wall.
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


    // Process - static methods
    public override void doAttack()
    {
        if (isDead)
        {
            return;
        }

        // Without a live, reached target, it clears the target and searches again rather than
        // attacking.
        if (target == null || target.isDead || !isArriveTarget)
        {
            target = null;
            doSearchTargert();
            return;
        }

        // The smoke is placed 0.2 forward on z from the wizard's position.
        EffectSmoke_s1.play(this.transform.position + new Vector3(0f, 0f, 0.2f));

        _doAttack(FBullet.Type.wizard_projectile, 2f);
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
