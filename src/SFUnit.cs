/*
 * Abstract base for everything placed on the battlefield. The side is shown by whether offense or
 * defense is set. The kind is a runtime type check. Being alive depends on current hitpoints, and
 * a wall is recognised by its id. Subclasses supply target search, attack and event hooks, and
 * clean resets combat state before reuse.
 */
using UnityEngine;
using Business;

public abstract class SFUnit : UIEventListener
{
    public const float scanRange = 500f;

    public FBattle battle;
    public FOffense offense;
    public FDefense defense;

	[HideInInspector]
	public int id;
	[HideInInspector]
	public int lvl;

	[HideInInspector]
	public int x;
	[HideInInspector]
	public int y;

    [HideInInspector]
    public int currHitpoints;

    /// <summary>
    /// The dead flag is stored apart from hitpoints; isLived reads hitpoints only, so the two are
    /// independent.
    /// </summary>
    public bool _isDead = false;

    public bool isDead
    {
        get
        {
            return _isDead;
        }
        set
        {
            _isDead = value;
        }
    }
    
    /// <summary>
    /// The unit this one is currently aimed at; cleared by clean.
    /// </summary>
    public SFUnit target;
    public bool isOnAttacking = false;
    [HideInInspector]
    public int attackerIndex = 0;

    [HideInInspector]
    public int hurtEfficIndex = 0;

    /// <summary>
    /// Side is given by which reference is set, and the two checks are made independently of each
    /// other.
    /// </summary>
    public bool isOffense
    {
        get
        {
            return offense != null;
        }
    }
    public bool isDefense
    {
        get
        {
            return defense != null;
        }
    }

    /// <summary>
    /// Kind checks test the runtime type, so subclasses of these types count too.
    /// </summary>
    public bool isBuilding
    {
        get
        {
            return this is SBuilding;
        }
    }
    public bool isTrap
    {
        get
        {
            return this is STrap;
        }
    }
    public bool isObstacle
    {
        get
        {
            return this is SObstacle;
        }
    }
    public bool isDeco
    {
        get
        {
            return this is SDeco;
        }
    }
    public bool isSpell
    {
        get
        {
            return this is FSpell;
        }
    }
    public bool isCharacter
    {
        get
        {
            return this is SFCharacter;
        }
    }

    public bool isLived
    {
        get
        {
            return currHitpoints > 0;
        }
    }

    public bool isWall
    {
        get
        {
            // Walls are known by id alone: any id from 100001001 to 100001010 inclusive is a wall.
            if ((id >= 100001001) && (id <= 100001010))
            {
                return true;
            }
            return false;
        }
    }

    // process - attackers / collectors
    public abstract void doSearchTargert();
    public abstract void doAttack();

    // process - static
    public abstract void onTick();
    public abstract void onBeTarget(SFUnit unit);
    public abstract void onRelieve();
    public abstract void onSight();
    public abstract void onNear();
    public abstract void onHurt(int hurt, bool isSpell = false);
    public abstract void onDead();

    /// <summary>
    /// Resets only the dead flag, the target and the attack flags and indices; hitpoints, position
    /// and the side references stay as they are.
    /// </summary>
    public virtual void clean()
    {
        isDead = false;
        target = null;
        isOnAttacking = false;
        attackerIndex = 0;
        hurtEfficIndex = 0;
    }
}
