/*
 * Places a decoration on the town map from its stored StDeco record. When it is put down, it is
 * registered with the defense and with the player's saved decos, and delDeco removes it again. The
 * combat callbacks forward to the base helpers, while doAttack and onHurt do nothing, so a
 * decoration neither attacks nor reacts to damage here.
 */
using System;

public class SDeco : SMapUnit
{
    public StDeco stDeco;

    /// <summary>
    /// Holds the most recently constructed SDeco; each new instance overwrites it.
    /// </summary>
    public static SDeco self;

    public SDeco()
    {
        self = this;
    }

    public void initDeco(STown.State state, StDeco stDeco)
    {
        this.stDeco = stDeco;
        id = stDeco.deco().ID;
        init(stDeco.x, stDeco.y, stDeco.name(), 1, state, false);
    }

    public void addDeco()
    {
        // Without a stDeco record nothing is registered, so initDeco has to run first to set it.
        if (stDeco != null)
        {
            Database.Deco deco = stDeco.deco();
            if (deco != null)
            {
                IsUp = false;
                if (!IsUp)
                {
                    defense.decos.Add(this);
                }
                IsUp = true;
            }
            // The record is saved to the player's decos even when deco() returned null; only the
            // defense registration depends on that lookup.
            StorageStruct.my.decos.Add(stDeco);
            stDeco.isNew = false;
            putDown();
        }
    }

    public void delDeco()
    {
        defense.decos.Remove(this);
        // The lattice cells are freed through STown.emptyLattice before the game object is
        // destroyed.
        STown.emptyLattice(poor(nowXY, initXY), tiled._num, this);
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public override void doAttack()
    {
    }

    public override void doSearchTargert()
    {
        _doSearchTargert();
    }

    public override void onBeTarget(SFUnit unit)
    {
        _onBeTarget(unit);
    }

    public override void onDead()
    {
        _onDead();
    }

    public override void onHurt(int hurt, bool isSpell = false)
    {
    }

    public override void onNear()
    {
        _onNear();
    }

    public override void onRelieve()
    {
        _onRelieve();
    }

    public override void onSight()
    {
        _onSight();
    }

    public override void onTick()
    {
        _onTick();
    }
}
