/*
 * Drives a battle or camp character: it picks a target, moves toward it and then runs a timed
 * attack loop that deals damage by bullet or by direct hit. Movement takes one of three routes: A*
 * paths through aiPath, paths that may jump walls, or straight repositioning for flyers. Target
 * search in _doSearchTargert fills unitsInScan, tempTarget and m_NearestUnit. It then hands off to
 * the abstract finishPathFinding, whose shared body here can attack at once, ask aiPath whether
 * the target can be reached, or compare paths to up to three candidates. A target that cannot be
 * reached falls back to the nearest wall. The state setter is the hub that keeps the per-id
 * attacker counts and the troop-housing wandering in step. Timed steps are chained with Unity
 * Invoke by method name, so attackDirec, resetBoost, hideLifeBar and moveToTroopHousing must be
 * cancelled or rescheduled whenever state changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Business;
using Pathfinding;
using Toolkit;

/// <summary>
/// Abstract base for characters. Subclasses supply the four abstract hooks, and the is* checks
/// below test the runtime subclass.
/// </summary>
public abstract class SFCharacter : SFUnit {
    [HideInInspector]
    public Utl.Direction preDirec = Utl.Direction.none;

    public SShadow shadow;

    public UISprite Sprite_union;    

    private int _unionID;

    /// <summary>
    /// Animation driver. _init initialises it with the data name, the level and finishGridAn as a
    /// callback. Its m_pos and m_jumpPos are the ground and raised poses.
    /// </summary>
    public ERole role;
    /// <summary>
    /// Signed offset in the range -19..19, worked out in setRandom. It shifts ground paths, bullet
    /// start points, cannonBurst and flyout.
    /// </summary>
    public int randomX;
    public int randomY;

    public SAIPath _aiPath;


    public UISlider ProgressBar_Life;
    /// <summary>
    /// Starts as ATTACK, so the first non-ATTACK assignment through the setter, such as IDLE in
    /// _init, runs the attacker-count decrement, which is clamped at zero.
    /// </summary>
    public ESprite.State _state = ESprite.State.ATTACK;

    private SFUnit _home;
    private Reposition _reposition;
    /// <summary>
    /// _init recomputes this as AttackRange / GLVar.ratioOfDis - 1, capped at 15 for ground units.
    /// It is the stop distance for aiPath and for flying repositioning.
    /// </summary>
    public float arriveDistance = 10f;

    [HideInInspector] public Utl.Direction currDirec;
    [HideInInspector] public bool isFinishInit;
    /// <summary>
    /// Set when _init gets a non-null defense, and forced on by moveToTroopHousing. It routes
    /// _target to SearchPathWithJump and OnMove to onMoveToBuilding.
    /// </summary>
    [HideInInspector] public bool isCanJump;
    /// <summary>
    /// Makes _target use straight repositioning instead of a path. jumpMagic turns it on for a
    /// while.
    /// </summary>
    public bool isCanFly;
    /// <summary>
    /// attackDirec and _doAttack only act while this is true. OnArriveTarget sets it, and
    /// retargeting or moving clears it.
    /// </summary>
    [HideInInspector] public bool isArriveTarget;
    /// <summary>
    /// A unit that finds no leader with a live target in _doSearchTargert becomes a leader, and
    /// others within 250 may then copy its target.
    /// </summary>
    [HideInInspector] public bool isLeader;
    public SFCharacter leader;
    public SubCharacter _mAttr;
    /// <summary>
    /// Fraction from setBoost: 0.2 raises speed by 20% and shortens the attack interval by 20%.
    /// </summary>
    private float speedBoost;
    private GameObject preFailedMoveTarget;
    /// <summary>
    /// Damage multiplier for single-target hits only. The splash branch of _doTargetHurt does not
    /// use it.
    /// </summary>
    private float hurtBoost =1;
    private long currTime;
    /// <summary>
    /// Earliest next attack, in DateTime file-time ticks of 100 ns.
    /// </summary>
    private long nextAttackTime;
    /// <summary>
    /// Set once an attack animation starts. finishGridAn consumes it so damage is applied once per
    /// animation.
    /// </summary>
    public bool isDoAttacking;
    /// <summary>
    /// Candidates from FPublic.getUnitsInScan. Element 0 is taken as the default nearest unit.
    /// </summary>
    public ArrayList unitsInScan = new ArrayList();

    /// <summary>
    /// The unit chosen during one search step, and, inside getNearstPath, the candidate whose path
    /// is being measured.
    /// </summary>
    public GameObject tempTarget;
    public int indexScan;
    /// <summary>
    /// Shortest candidate path length found so far. A value of 0 means none has been measured yet.
    /// </summary>
    public float mPathLen;
    [HideInInspector]
    public bool isGetAttackWall;

    #region ----------------------------- nearest -----------------------------
    /// <summary>
    /// The unit the current search settled on. canReachTarget and cannotReachTarget act on it.
    /// </summary>
    public SFUnit m_NearestUnit;
    /// <summary>
    /// Cached nearest unit that ranged units check while moving. It is refreshed in OnMove when it
    /// is null or dead.
    /// </summary>
    public SFUnit m_currNearestUnit;
    /// <summary>
    /// Number of candidates getNearstPath compares: the smaller of unitsInScan.Count and 3.
    /// </summary>
    private int pathFindingAllTimes;
    #endregion ----------------------------- nearest -----------------------------

    /// <summary>
    /// Guards moveToTroopHousing so a second scheduled call does nothing while a walk is under way.
    /// </summary>
    private bool isMovingToTroop;
    private bool isJumping;
    private float flyDelta;
    /// <summary>
    /// Stops jumpMagic from stacking while one jump is active.
    /// </summary>
    private bool isDoingJumpMagic;

    public abstract void init (int lev, FOffense offense, FDefense defense);

    public abstract void onGetPathPoints (GameObject itarget, Vector3[] points);

    public abstract void finishPathFinding ();

    /// <summary>
    /// _getTargetArrivePoint below gives the shared rule: a building's arrive point, or a unit's
    /// own position.
    /// </summary>
    public abstract Vector3 getTargetArrivePoint (SFUnit target);

    //----------------------- set functions -----------------------
    #region ----------------------------- set functions -----------------------------

    /// <summary>
    /// 小队编号
    /// </summary>
    public int unionID {
        get {
            return _unionID;
        }
        set {
            // A negative id hides the squad icon. Otherwise the id indexes UIOwnerAC.icons, whose
            // entry is cast to a sprite name.
            _unionID = value;
            if (Sprite_union != null) {
                if (_unionID >= 0) {
                        string mSprite = (string)UIOwnerAC.icons [_unionID];
                        Sprite_union.spriteName = mSprite;
                        NGUITools.SetActive (Sprite_union.gameObject, true);
                } else {
                    NGUITools.SetActive (Sprite_union.gameObject, false);
                }         
            }
        }
    }

    /// <summary>
    /// 随机时间
    /// </summary>
    public float waitTime {
        get {
            // Each read draws a new value: a draw of 3 gives 0.1 seconds.
            return NumEx.NextInt (1, 10) / 30f;
        }
    }

    /// <summary>
    /// 寻路
    /// </summary>
    public SAIPath aiPath {
        get {
            // Looked up lazily and cached, so the component must exist on the same GameObject.
            if (_aiPath == null) {
                _aiPath = GetComponent <SAIPath>();
            }
            return _aiPath;
        }

    }

    /// <summary>
    /// 我的家，
    /// 士兵家也是建筑
    /// </summary>
    public SFUnit home {
        get {
            // On first read, the unit claims the troop housing from STown.getMinTroopHousings and
            // adds its own HousingSpace to that housing's nowNum. Assigning home through the
            // setter skips that increment.
            if (_home == null) {
                _home = STown.getMinTroopHousings ();
                ((STroop_Housing)_home).nowNum += mAttr.data.HousingSpace;
            }
            return _home;
        }
        set {
            _home = value;
        }
    }

    public Reposition reposition {
        get {
            // Lazily cached, like aiPath.
            if (_reposition == null) {
                _reposition = GetComponent <Reposition>();
            }
            return _reposition;
        }
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    public ESprite.State state {
        get {
            return _state;
        }
        set {
            // Leaving ATTACK takes this unit off the battle's attacker count for its id. A missing
            // entry counts as 0 and the result never drops below 0, so 2 becomes 1 and 0 stays 0.
            // attackerIndex is reset as well.
            if (_state == ESprite.State.ATTACK && value != ESprite.State.ATTACK) {
                int attackerCount = SCfg.self.battle.attackersCount [this.id] == null ? 0 : (int)SCfg.self.battle.attackersCount [this.id];
                attackerCount --;
                attackerCount = attackerCount < 0 ? 0 : attackerCount;
                SCfg.self.battle.attackersCount [this.id] = attackerCount;
                attackerIndex = 0;
            }
            // Idle and searching both show the idle pose in currDirec and drop arrival, so
            // attackDirec stops at its next check.
            if (value == ESprite.State.IDLE || value == ESprite.State.PATH_FINDING) {
                idleDirec();
                isArriveTarget = false;
            }
            // Only a change into TRAINING schedules wandering, after NextInt(0, 2) seconds.
            // Setting TRAINING again while training does not schedule a second walk.
            if (value == ESprite.State.TRAINING && _state != ESprite.State.TRAINING) {
                currDirec = Utl.Direction.stay;
                Invoke ("moveToTroopHousing", NumEx.NextInt (0, 2));
            }
            // Any other state stops repositioning and cancels a pending wander, which ends the
            // finishMovetoTroop loop.
            if (value != ESprite.State.TRAINING) {
                reposition.isMoveNow = false;
                CancelInvoke ("moveToTroopHousing");
            }
            // Assigned last so that the checks above compare the old state with the new one.
            _state = value;
        }

    }

    /// <summary>
    /// 单位自己的目标
    /// </summary>
    public SFUnit _target {
        get {
            return target;
        }
        set {
            // The old target is released before replacing it, so it can clear its attacked flag.
            if (target != null) {
                target.onRelieve ();
            }
            target = value;
            isArriveTarget = false;
            reposition.isMoveNow = false;
            // For a non-null target, movement starts at once. Flyers reposition straight to the
            // arrive point with OnMove and OnArriveTarget as callbacks. Jumpers request a jump
            // path. Others start A* path finding. A null target only stops path finding.
            if (value != null) {
                target.onBeTarget (this);
                isArriveTarget = false;
                if (isCanFly) {
                    reposition.repositionNow (getTargetArrivePoint (value), speed, arriveDistance, OnMove, OnArriveTarget, true);

                } else if (isCanJump) {
                    aiPath.SearchPathWithJump (getTargetArrivePoint (value));
                    MoveNow ();
                } else {
                    startPathFinding (getTargetArrivePoint (value));
                    MoveNow ();
                }
            } else {
                stopPathFinding ();
            }
        }
    }

    public SubCharacter mAttr
    {
        get
        {
            return _mAttr;
        }
        set
        {
            // The data fixes hit points, level and id. The id keys
            // SCfg.self.battle.attackersCount, so all units built from the same data row share one
            // attacker counter.
            _mAttr = value;
            if(_mAttr != null)
            {
                currHitpoints = _mAttr.data.Hitpoints;
                //初始化ID为csv的ID
                id = _mAttr.data.ID;
                lvl = _mAttr.data.Lvl;
            }else
            {
                //获取数据错误，直接死掉
                currHitpoints = 0;
            }
        }
    }

    #endregion ----------------------------- set functions -----------------------------
    //----------------------- class functions -----------------------

    public bool isBarbarian () {
        // Each is* check is a runtime type test, true for the named class and any class derived
        // from it.
        return this is SFBarbarian;
    }

    public bool isArcher () {
        return this is SFArcher;
    }

    public bool isGoblin () {
        return this is SFGoblin;
    }

    public bool isGiant () {
        return this is SFGiant;
    }

    public bool isWallBreaker () {
        return this is SFWallBreaker;
    }

    public bool isBalloon () {
        return this is SFBalloon;
    }

    public bool isWizard () {
        return this is SFWizard;
    }

    public bool isHealer () {
        return this is SFHealer;
    }

    public bool isDragon () {
        return this is SFDragon;
    }

    public bool isPekka () {
        return this is SFPekka;
    }

    public bool isWorker () {
        return this is SFWorker;
    }

    public bool isVillager () {
        return this is SFVillager;
    }

    /// <summary>
    /// 为士兵分配个随机数
    /// </summary>
    public void setRandom (int times) {
        // The last two characters of the string built from times are parsed. For 37: 37/5 = 7, 37
        // is odd so randomX = -7, and 37 % 3 = 1 so randomY = -7. Only ground units feed the
        // offset into aiPath.
        string str = NumEx.nStrForLen (times, 5);
        string random = str.Substring (str.Length - 2, 2);
        int ranNumb = NumEx.stringToInt (random);
        randomX = ranNumb / 5 * (ranNumb % 2 == 0 ? 1 : -1);
        randomY = ranNumb / 5 * (ranNumb % 3 == 0 ? 1 : -1);
        //如果是地面的
        if (mAttr != null && mAttr.data != null && !mAttr.data.IsFlying) {
            aiPath.mOffset = new Vector3 (randomX, 0, randomY);
        }
    }

    /// <summary>
    /// 初始化傀儡单位
    /// </summary>
    public void _init (int lev, FOffense offense, FDefense defense) {
        // clean runs first and clears isFinishInit among other flags. The flag is set again only
        // after the whole setup below succeeds.
        clean ();

        this.offense = offense;
        this.defense = defense;
        lvl = lev;
        battle = SCfg.self.battle;
        state = ESprite.State.IDLE;
        _target = null;
        // Only units built with a defense object may jump walls.
        if (defense != null) {
            isCanJump = true;
            aiPath.canJump = true;
        } else {
            isCanJump = false;
            aiPath.canJump = false;
        }
        // Flyers skip aiPath.init because they move by repositioning.
        if (!mAttr.data.IsFlying) {
            aiPath.init (null, OnMove, OnArriveTarget);
        }

        setLifeBar (1);
        ProgressBar_Life.gameObject.SetActive (false);

        //初始化逻辑移动
        preDirec = Utl.Direction.none;
        currDirec = Utl.Direction.stay;
        //初始化role动画
        role.init (mAttr.data.Name, lev, null, finishGridAn);

        // For example, an AttackRange of 400 with a ratioOfDis of 20 gives 19, which a ground unit
        // caps at 15.
        arriveDistance = mAttr.data.AttackRange / GLVar.ratioOfDis - 1;
        if (!mAttr.data.IsFlying) {
            arriveDistance = arriveDistance > 15 ? 15 : arriveDistance;
        }
        aiPath.endReachedDistance = arriveDistance;
        aiPath.speed = speed;
        //find my direction
        if (GLVar.town_Hall != null) {
            Vector2 curPos = new Vector2 (transform.position.x, transform.position.z);
            Vector2 townPos = new Vector2 (GLVar.town_Hall.transform.position.x, GLVar.town_Hall.transform.position.z);
            currDirec = Utl.getMoveDirection2 (curPos, townPos);
        }

        idleDirec ();

        setDepth ();

        // In fight or playback the unit searches at once. Otherwise it enters TRAINING, which
        // schedules the housing wander through the state setter.
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack) {
            doSearchTargert ();
        } else {
            state = ESprite.State.TRAINING;
        }

        isFinishInit = true;
    }

    /// <summary>
    /// Covers characters that were never initialised by their creator: level is at least 1 and
    /// offense and defense are null, so the unit cannot jump.
    /// </summary>
    public void Start () {
        if (!isFinishInit) {
            isFinishInit = true;

                this._init ((lvl <= 0 ? 1 : lvl), null, null);
        }
    }

    public void setLifeBar (float v) {
        ProgressBar_Life.sliderValue = v;
    }

    public void finishGridAn () {
        // Acts only at the end of an animation started by attackDirec. Ground units (or those
        // without data) apply the hit here, while flyers already called doAttack when the
        // animation began.
        if (this.state == ESprite.State.ATTACK && this.isDoAttacking) {
            this.isDoAttacking = false;
            if ( ! ( this is SFWorker ) && mAttr != null && ! mAttr.data.IsFlying ) {
                idleDirec ();
            }
            if(mAttr == null ||  (mAttr != null &&  !mAttr.data.IsFlying))
            {
                doAttack ();
            }
        }
    }

    public void OnArriveTarget (object obj) {
        try
        {
        // Arrival stops both movers and snaps the role back to its ground pose at the end, which
        // clears any jump offset.
        this.isArriveTarget = true;
        stopPathFinding ();
        reposition.clean ();
        setDepth ();
        // The n-th unit of this id to arrive gets attackerIndex n: with 2 already stored, this one
        // gets 3 and stores 3.
        if (this.state == ESprite.State.ATTACK) {
            int n = SCfg.self.battle.attackersCount [this.id] == null ? 0 : (int)SCfg.self.battle.attackersCount [this.id];
            this.attackerIndex = n + 1;
            SCfg.self.battle.attackersCount [this.id] = this.attackerIndex;

            attackDirec ();

        } else if (this.state == ESprite.State.PATH_FINDING) {

            // Arriving while still searching starts a new search.
            doSearchTargert ();

        } else if (this.state == ESprite.State.TRAINING) {

            finishMovetoTroop (obj);
        }
        // Errors are reported through TaklingData instead of being thrown back into the mover's
        // callback.
        role.transform.localPosition = role.m_pos;
        }
        catch (Exception ee)
        {
            TaklingData.self.OnError(ee.ToString());
        }
    }

    public void MoveNow () {
        // currDirec is set to stay so that the next UpdateRun sees a direction change and starts
        // the run animation.
        aiPath.canMove = true;
        currDirec = Utl.Direction.stay;
    }

    public void startPathFinding (Vector3 targetPos) {
        aiPath.startPathFinding (targetPos);
    }

    public void stopPathFinding () {
        aiPath.stopPathFinding ();
    }

    public void getPathPoints (SFUnit itarget) {
    }

    private void OnPathRequestSucceeded (object obj) {

    }

    private void OnPathRequestFailed () {

    }

    /// <summary>
    /// Called on every movement step by aiPath or reposition. A dead unit only updates depth and
    /// stops repositioning.
    /// </summary>
    public void OnMove (object obj) {
        if (isDead) {
            setDepth ();
            reposition.isMoveNow = false;
            return;
        }
        isArriveTarget = false;

        if (isCanJump) {
            onMoveToBuilding (obj);
        } else {
            UpdateRun ();
        }
        setDepth ();
        // While attacking, a lost or dead target triggers a fresh search. Ranged units (non-empty
        // Projectile) stop as soon as the target, or failing that the nearest unit, comes within
        // range. Melee units keep going until the path ends.
        if (this.state == ESprite.State.ATTACK) {
            if (target == null || target.isDead) {
                stopPathFinding ();
                doSearchTargert ();
            } else {
                if (mAttr != null && !string.IsNullOrEmpty(mAttr.data.Projectile)) {
                    if (inAttackRange (target)) {
                        OnArriveTarget (null);
                    } else {
                        if (m_currNearestUnit == null || m_currNearestUnit.isDead) {
                            m_currNearestUnit = FPublic.getNearestUnit (this);
                        }
                        if (inAttackRange (m_currNearestUnit)) {
                            // The range is checked on m_currNearestUnit, and target is taken from
                            // it as well.
                            _target = m_currNearestUnit;
                            OnArriveTarget (null);
                        }
                    }
                }
            }
        }

    }

    /// <summary>
    /// 站立的朝向
    /// </summary>
    public void idleDirec () {
        if (role != null) {
            role.idle (currDirec);
        }
    }

    /// <summary>
    /// Same direction test as UpdateRun(Vector3) but plays a jump. Without a role the direction
    /// stays none.
    /// </summary>
    public void jumpDirec (Vector3 toPos) {
        Vector2 curPos = new Vector2 (this.transform.position.x, this.transform.position.z);
        Vector2 desPos = new Vector2 (toPos.x, toPos.z);
        Utl.Direction direc = Utl.Direction.none;
        if (role != null) {
            direc = Utl.getMoveDirection2 (curPos, desPos);
        }
        if (this.currDirec != direc) {
            this.currDirec = direc;
            if (role != null) {
                role.jump (currDirec);
            }
        }
    }

    /// <summary>
    /// Repeating attack loop, rescheduled by name through Invoke. Workers skip the state, arrival
    /// and target checks.
    /// </summary>
    public void attackDirec () {
        try {
            if (this is SFWorker) {
                //do not check attack range;
            } else {
                if (isDead || state != ESprite.State.ATTACK || !isArriveTarget || GLVar.currMode == GLVar.Mode.about || GLVar.currMode == GLVar.Mode.visit) {
                    CancelInvoke ("attackDirec");
                    return;
                }

                if (target == null || target.isDead) {
                    CancelInvoke ("attackDirec");
                    doSearchTargert();
                    return;
                }
            }

            // AttackSpeed is an interval in milliseconds: 1000 with speedBoost 0.2 gives 800.
            float attackSpeed = 0;
            if (mAttr != null) {                
                attackSpeed = mAttr.data.AttackSpeed * (1 - speedBoost);
            }
            // File-time ticks are 100 ns, so dividing the remaining ticks by 10,000,000 gives
            // seconds. An early call idles and reschedules for exactly that remainder.
            if (nextAttackTime - DateTime.Now.ToFileTime () > 0) {
                CancelInvoke ("attackDirec");
                idleDirec ();
                Invoke ("attackDirec", (float)(nextAttackTime - DateTime.Now.ToFileTime ()) / 10000000);
                return;
            }
            // Facing uses local x,y (the screen plane), while movement code uses world x,z.
            Vector2 curPos = new Vector2 (transform.localPosition.x, transform.localPosition.y);
            Vector2 desPos = new Vector2 (_target.transform.localPosition.x, _target.transform.localPosition.y);

            //如果有role在动
            if (role != null) {
                currDirec = Utl.getMoveDirection2 (curPos, desPos);

                // Flyers deal damage as the animation begins. Ground units wait for finishGridAn.
                if (mAttr != null && mAttr.data.IsFlying) {
                    doAttack ();
                    role.attack (currDirec, true);
                } else {
                    if (this is SFWorker) {
                        role.attack (currDirec, false);
                    } else {
                        role.attack (currDirec, false);
                    }
                }
                isDoAttacking = true;
            }

            //计算下次攻击时间
            if (mAttr != null && target != null && !target.isDead) {
                nextAttackTime = DateTime.Now.AddMilliseconds (attackSpeed).ToFileTime ();
                CancelInvoke ("attackDirec");
                Invoke ("attackDirec", attackSpeed / 1000);
            }
        }
        catch(Exception ee)
        {
            TaklingData.self.OnError(ee.ToString());
        }
    }

    /// <summary>
    /// Changes animation only when the direction changes, so repeated calls in the same direction
    /// do not restart the run. Without a role, getMoveDirection is used instead of
    /// getMoveDirection2.
    /// </summary>
    public void UpdateRun (Vector3 toPos) {
        Vector2 curPos = new Vector2 (this.transform.position.x, this.transform.position.z);
        Vector2 desPos = new Vector2 (toPos.x, toPos.z);
        Utl.Direction direc;
        if (role != null) {
            direc = Utl.getMoveDirection2 (curPos, desPos);
        } else {
            direc = Utl.getMoveDirection (curPos, desPos);
        }
        if (this.currDirec != direc) {
            this.currDirec = direc;
            if (role != null) {
                role.run (currDirec);
            }
        }
    }

    /// <summary>
    /// Heads from the feet toward the path seek point while moving, or toward the target when
    /// stopped. With neither, it points at the origin.
    /// </summary>
    public void UpdateRun () {
        Vector2 curPos = new Vector2 (aiPath.GetFeetPosition ().x, aiPath.GetFeetPosition ().z);
        Vector2 desPos = Vector2.zero;

        if (aiPath.canMove) {
            desPos = new Vector2 (aiPath.GetSeekPosition ().x, aiPath.GetSeekPosition ().z);
        } else if (target != null) {
            desPos = new Vector2 (target.transform.position.x, target.transform.position.z);
        }
        Utl.Direction direc = Utl.getMoveDirection2 (curPos, desPos);
        if (this.currDirec != direc) {
            this.currDirec = direc;
            if (role != null) {
                role.run (currDirec);
            }
        }
    }

    /// <summary>
    /// Compares local x,y distance with AttackRange / ratioOfDis. With a range of 400 and a ratio
    /// of 20, a unit 20 away is in range and one 21 away is not.
    /// </summary>
    public bool inAttackRange (SFUnit iTarget) {
        if (iTarget == null) {
            return false;
        }
        Vector2 curPos = new Vector2 (transform.localPosition.x, transform.localPosition.y);
        Vector2 desPos = new Vector2 (iTarget.transform.localPosition.x, iTarget.transform.localPosition.y);
        return Vector2.Distance (curPos, desPos) <= mAttr.data.AttackRange / GLVar.ratioOfDis;
    }

    /// <summary>
    /// Measures from "from" but still uses this unit's attack range, widened by offset.
    /// </summary>
    public bool inAttackRange(SFUnit from,SFUnit to,float offset = 0){
        if (to == null) {
            return false;
        }
        Vector2 curPos = new Vector2 (from.transform.localPosition.x, from.transform.localPosition.y);
        Vector2 desPos = new Vector2 (to.transform.localPosition.x, to.transform.localPosition.y);
        
        return Vector2.Distance (curPos, desPos) <= mAttr.data.AttackRange / GLVar.ratioOfDis + offset;
    }

    /// <summary>
    /// lock only excludes other threads. Re-entry across asynchronous path callbacks is blocked by
    /// the PATH_FINDING check, so callers that want a new search set state to IDLE first.
    /// </summary>
    public void _doSearchTargert (bool isGetAttackWall = false) {
        lock (this) {

        try {
                if (state == ESprite.State.PATH_FINDING) {
                    return;
                }
                state = ESprite.State.PATH_FINDING;
            CancelInvoke ("attackDirec");
            unitsInScan = new ArrayList ();
            tempTarget = null;
            mPathLen = 0;
            indexScan = 0;
            this.isGetAttackWall = isGetAttackWall;
            unitsInScan.Clear ();

            //如果防御塔
            if (isDefense) {
                
                m_NearestUnit = FPublic.getNearestUnit(this);
                m_currNearestUnit = m_NearestUnit;
                if (m_NearestUnit != null) {                                    
                    state = ESprite.State.ATTACK;
                    this._target = m_NearestUnit;                                                            

                } else {
                    _target = null;
                    state = ESprite.State.IDLE;
                    stopPathFinding();
                    role.cheer(currDirec);
                }
                return;
            }
            //寻找左右扇
            unitsInScan = FPublic.getUnitsInScan (this, -1);
            // An empty scan still calls finishPathFinding with unitsInScan empty, so
            // _finishPathFinding reaches its cheer branch.
            if (unitsInScan == null || unitsInScan.Count == 0) {
                m_NearestUnit = null;
                m_currNearestUnit = null;
                state = ESprite.State.IDLE;
                finishPathFinding ();
                return;
            }
            
            //攻击单位
            if (!isGetAttackWall) {

                // A follower within 250 of a leader copies the leader's live target and skips its
                // own search.
                if (!isLeader) {

                    leader = (SFCharacter)FPublic.getLeaderInScan (this, 250f);

                    if (leader != null) {

                        isLeader = false;
                        if (leader.target != null && !leader.target.isDead) {

                            m_NearestUnit = leader.target;
                            m_currNearestUnit = leader.target;
                            tempTarget = m_NearestUnit.gameObject;
                            finishPathFinding ();
                            return;
                        }
                    }
                }

                isLeader = true;

                if (unitsInScan != null && unitsInScan.Count > 0) {

                    m_NearestUnit = (SFUnit)unitsInScan [0];
                    m_currNearestUnit = m_NearestUnit;

                    // tempTarget is set only if the unit is already in range. A null tempTarget
                    // makes _finishPathFinding compare candidate paths.
                    if (inAttackRange(m_NearestUnit)) {

                        tempTarget = m_NearestUnit.gameObject;

                    } else {

                        tempTarget = null;

                    }
                    finishPathFinding ();
                    return;
                }

            } else { //攻击墙
                // Wall mode picks the nearest wall. With none, the unit idles and the state guard
                // is released.
                m_NearestUnit = FPublic.getNearestWall ((SFUnit)this);
                if (m_NearestUnit != null) {
                        tempTarget = m_NearestUnit.gameObject;
                        finishPathFinding ();
                        return;
                }
                state = ESprite.State.IDLE;
            }
        } catch (Exception ee) {            
            TaklingData.self.OnError (ee.ToString ());
        }
        }
    }

    public void _onGetPathPoints (GameObject itarget, Vector3[] points) {
    }

    /// <summary>
    /// 是不是所有点都在扇形里
    /// </summary>
    /// <param name="points"></param>
    /// <returns></returns>
    public bool isAllPointInScan (Vector3[] points) {
        // Each world point is converted to local coordinates through the shared
        // SCfg.self.emptyObj. The method returns false at the first point beyond scanRange, and
        // true for an empty array.
        Vector2 curPos = new Vector2 (transform.localPosition.x, transform.localPosition.y);
        Vector2 desPos;
        for (int i = 0; i < points.Length; i++) {
            SCfg.self.emptyObj.transform.position = points [i];
            desPos = new Vector2 (SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
            if (Vector2.Distance (curPos, desPos) > scanRange) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 一组点的长度
    /// </summary>
    public float pathLen (List<Vector3> points) {
        // Sums the world x,z segment lengths starting from this unit. From (0,0), points (3,4)
        // then (3,10) give 5 + 6 = 11. An empty list gives 0.
        float result = 0;
        Vector2 lastPos = new Vector2 (transform.position.x, transform.position.z);
        Vector2 curPos;
        List<Vector3> ps =  new List<Vector3>();
        ps.AddRange(points);
        for (int i = 0; i < ps.Count; i++) {
            curPos = new Vector2 (ps [i].x, ps [i].z);
            result += Vector2.Distance (lastPos, curPos);
            lastPos = curPos;
        }
        ps.Clear();
        ps = null;
        return result;
    }

    public bool inScan (SFUnit u) {
        Vector2 curPos = new Vector2 (transform.localPosition.x, transform.localPosition.y);
        Vector2 desPos = new Vector2 (u.transform.localPosition.x, u.transform.localPosition.y);

        if (Vector2.Distance (curPos, desPos) > scanRange) {
            return false;
        }

            return true;
    }

    /// <summary>
    /// Shared finish of a search. A target already in range is attacked at once. Otherwise
    /// aiPath.canReach decides between canReachTarget and cannotReachTarget.
    /// </summary>
    public void _finishPathFinding () {
        if (isDead) {
            return;
        }
        
        //如果一帧内找到了
        if (tempTarget != null) {
            SFUnit unit  = tempTarget.GetComponent<SFUnit> ();
            if (inAttackRange (unit)) {
                state = ESprite.State.ATTACK;
                // Writing target directly skips the _target setter, so no movement starts and
                // onBeTarget is not called before OnArriveTarget registers the attack.
                target = unit;
                isArriveTarget = false;
                OnArriveTarget (null);
            } else {
                // Ranged units stop 5 short of full range: 400 / 20 - 5 = 15.
                float endEachDis = this.arriveDistance;
                if(!string.IsNullOrEmpty(mAttr.data.Projectile)){
                    endEachDis = mAttr.data.AttackRange / GLVar.ratioOfDis - 5;
                }
                aiPath.canReach (getTargetArrivePoint (unit), endEachDis, canReachTarget, cannotReachTarget);
            }
        } else if (unitsInScan.Count > 0) {

            if (tempTarget != null && inAttackRange(m_NearestUnit)) {
                state = ESprite.State.ATTACK;
                target = m_NearestUnit;
                isArriveTarget = false;
                OnArriveTarget (null);
            } else if (isCanFly) {
                m_NearestUnit = (SFUnit)unitsInScan [0];                
                state = ESprite.State.ATTACK;
                _target = m_NearestUnit;
            } else {
                getNearstPath ();
            }

        } else {
            // Nothing was scanned, so the unit plays its cheer animation.
            role.cheer (currDirec);
        }
    }

    /// <summary>
    /// Starts a chain of path requests, one candidate at a time, through onGetNearstUnit. The
    /// caller guarantees unitsInScan is not empty.
    /// </summary>
    private void getNearstPath () {
        if (isDead) {
            return;
        }
        aiPath.canMove = false;
        pathFindingAllTimes = unitsInScan.Count > 3 ? 3 : unitsInScan.Count;        
        indexScan = 0;
        tempTarget = ((SFUnit)unitsInScan [indexScan]).gameObject;
        ABPath path = ABPath.Construct (transform.position, getTargetArrivePoint ((SFUnit)unitsInScan [indexScan]), onGetNearstUnit);
        AstarPath.StartPath (path);
    }

    /// <summary>
    /// Keeps the shortest successful path. With lengths 12, 8 and 15, the second candidate wins.
    /// m_NearestUnit still holds unitsInScan[0] from the search, so it remains the choice if every
    /// path fails.
    /// </summary>
    private void onGetNearstUnit (Path p) {
        if (isDead) {
            return;
        }
        try
        {
            indexScan++;
            if (!p.error && tempTarget != null) {                
                float l = pathLen(p.vectorPath);
                if (mPathLen < 0.001f || mPathLen > l) {
                        mPathLen = l;                        
                    m_NearestUnit = tempTarget.GetComponent<SFUnit>();
                }
            }
            // Null or dead candidates are skipped without a path request.
            while (indexScan < pathFindingAllTimes) {
                SFUnit next = unitsInScan[indexScan] == null ? null : (SFUnit)unitsInScan[indexScan];
                if (next != null && !next.isDead) {
                    break;
                }
                indexScan ++;
            }
            if (indexScan >= pathFindingAllTimes) {                                   
                // Ranged units test reach against the target's transform. Others test against its
                // arrive point.
                if (m_NearestUnit != null) {
                    float endEachDis = this.arriveDistance;
                    if (!string.IsNullOrEmpty (mAttr.data.Projectile)) {
                        endEachDis = mAttr.data.AttackRange / GLVar.ratioOfDis - 5;
                        aiPath.canReach (m_NearestUnit.transform, endEachDis, canReachTarget, cannotReachTarget);
                    }else{
                        aiPath.canReach (getTargetArrivePoint (m_NearestUnit), endEachDis, canReachTarget, cannotReachTarget);
                    }
                       
                } else {
                    // IDLE is set first so that _doSearchTargert passes its PATH_FINDING guard.
                    state = ESprite.State.IDLE;
                    _doSearchTargert (false);
                }
            } else {
                SFUnit unit = (SFUnit)unitsInScan[indexScan];
                tempTarget = unit.gameObject;
                ABPath path = ABPath.Construct (transform.position, getTargetArrivePoint (unit), onGetNearstUnit);
                AstarPath.StartPath (path);
            }            
        }
        catch (Exception ee)
        {
            Debug.LogError(ee.ToString());
        }
    }

    /// <summary>
    /// A reachable target is attacked through the _target setter, which also starts the movement.
    /// </summary>
    private void canReachTarget (Path p) {
        if (isDead) {
            return;
        }

        if (m_NearestUnit != null) {
            state = ESprite.State.ATTACK;
            _target = m_NearestUnit;
        } else {
            state = ESprite.State.IDLE;
            _doSearchTargert (false);
        }

    }



    private void cannotReachTarget (Path p) {
        if (isDead) {
            return;
        }
        // The blocked path's last point, or this unit's own position if there is no path, is where
        // the nearest wall toward the target is sought.
        List<Vector3> points = new List<Vector3>();
        Vector3 end = transform.position;
        if (p != null && p.vectorPath != null && p.vectorPath.Count > 0) {
            points.AddRange (p.vectorPath);
            end = points [points.Count - 1];
            points.Clear ();
            points = null;
        }

        if (m_NearestUnit != null) {
            SFUnit wallUnit = FPublic.getNearestWall (end, m_NearestUnit.gameObject);

            // If there is a wall, the unit breaks through it. Otherwise it still heads for a live
            // target.
            if (wallUnit != null) {
                state = ESprite.State.ATTACK;
                _target = wallUnit;

            } else if (m_NearestUnit != null && !m_NearestUnit.isDead) {
                state = ESprite.State.ATTACK;
                _target = m_NearestUnit;
            } else {
                Debug.Log("_doSearchTargert 1111111");
                state = ESprite.State.IDLE;
                _doSearchTargert (false);
            }
        } else {
            Debug.Log("_doSearchTargert 2222222");
            state = ESprite.State.IDLE;
            _doSearchTargert (false);
        }
    }

    /// <summary>
    /// The default bullet speed is 2.
    /// </summary>
    public void _doAttack (FBullet.Type type = FBullet.Type.arrow) {
        _doAttack (type, 2);
    }

    public void _doAttack (FBullet.Type type, float speed) {
        try {
            if (isDead)
            {
                return;
            }

            if (target == null || target.isDead || !isArriveTarget) {
                doSearchTargert ();
                return;
            }

            // Archers fire no bullet: damage lands 0.2 seconds later through onFinishAttack2.
            // Other units borrow a bullet from the pool, launched 5 units above the role and
            // offset by randomX and randomY.
            if (this is SFArcher)
            {
                Invoke("onFinishAttack2", 0.2f);
            }
            else
            {
                FBullet bullet = SCfg.self.bulletPool.borrowObject();
                bullet.fire(type, this, _target, 0, false, onFinishAttack, (Vector2)(role.transform.localPosition + Vector3.up * 5f), new Vector2(randomX, randomY), speed);
            }
            // The attack sound plays for both branches.
            FPublic.playSound (mAttr.data.AttackEffect);

        } catch (Exception ee) {
            TaklingData.self.OnError (ee.ToString ());
        }
    }

    public void onFinishAttack2()
    {
        if (isDead)
        {
            return;
        }
        onFinishAttack(null);
    }

    /// <summary>
    /// A null argument means a direct hit. A bullet hurts only if the target is unchanged and
    /// alive, and it always goes back to the pool.
    /// </summary>
    public void onFinishAttack (object obj) {

        FBullet bullet = (FBullet)obj;
        if (bullet == null) {
            _doTargetHurt ();
        } else {
            if (target == bullet.toUnit && target != null && !target.isDead) {
                _doTargetHurt (bullet.type);
            }
            SCfg.self.bulletPool.returnObject(bullet);
        }

    }

    public void _doTargetHurt (FBullet.Type btype = FBullet.Type.arrow) {
        try {
        // play hit effect
            if (_target.isCharacter) {
                // Characters are hit at their role's position, other units at their transform.
                EffectHit.play (this, ((SFCharacter)_target).role.transform.position, btype);
            } else {
                EffectHit.play (this, _target.transform.position, btype);
            }
            
        int damage = mAttr.data.Damage;
        // Splash gives every unit in the radius the base Damage, multiplied for the preferred
        // building class, without hurtBoost.
        if (mAttr.data.DamageRadius > 0) {
            
            ArrayList units = FPublic.getUnitsInRadius ((SFUnit)this, target, mAttr.data.DamageRadius / GLVar.ratioOfDis);
            foreach (SFUnit mu in units) {
                damage = mAttr.data.Damage;
                if (mu.isBuilding && ((SBuilding)mu).stBuilding.building().BuildingClass == mAttr.data.PreferedTargetBuilding) {
                    damage *= mAttr.data.PreferedTargetDamageMod;
                }
                mu.onHurt (damage, false);
            }

        } else {
            // For a single target, 20 damage with a modifier of 2 and hurtBoost 1.5 gives 60 after
            // the int cast.
            if (target.isBuilding && ((SBuilding)target).stBuilding.building().BuildingClass == mAttr.data.PreferedTargetBuilding) {
                damage *= mAttr.data.PreferedTargetDamageMod;
            } else {
                damage = mAttr.data.Damage;
            }
            target.onHurt ((int)(damage * hurtBoost), false);
        }
        }catch(Exception ee)
        {
            TaklingData.self.OnError(ee.ToString());
        }
    }

    public void _onNear () {}

    public void _onSight () {}

    public void _onTick () {}

    public void _onBeTarget (SFUnit unit) {
            isOnAttacking = true;
    }

    /// <summary>
    /// The life bar hides 2 seconds after this unit stops being targeted, unless a new hit cancels
    /// the timer.
    /// </summary>
    public void _onRelieve () {
        isOnAttacking = false;
        Invoke ("hideLifeBar", 2);
    } 

    private void hideLifeBar () {        
        ProgressBar_Life.gameObject.SetActive (false);
    } 

    /// <summary>
    /// A negative hurt heals but never past full hit points. At 50 of 100, a hurt of 30 leaves 20
    /// and sets the bar to 0.2. At 0 or below, onDead runs.
    /// </summary>
    public void _onHurt (int hurt) {
        if (isDead || mAttr == null) {
            return;
        }
        CancelInvoke ("hideLifeBar");
        //没死，显示血条
        ProgressBar_Life.gameObject.SetActive (true);
        currHitpoints -= hurt;
        currHitpoints = currHitpoints > mAttr.data.Hitpoints ? mAttr.data.Hitpoints : currHitpoints;
        if (mAttr != null && mAttr.data != null) {            
            setLifeBar ((float)currHitpoints / mAttr.data.Hitpoints);
        }
        if (currHitpoints <= 0) {
            onDead ();
        }
    }

    /// <summary>
    /// Runs once per life. The IDLE state removes the unit from the attacker count. With isPlayDie
    /// false (flyout), the death effect and the someOneDead report are left to OnFinishFlyout.
    /// </summary>
    public void _onDead (bool isPlayDie = true) {
        if (isDead) {
            return;
        }
        isDead = true;
        reposition.isMoveNow = false;
        isArriveTarget = false;
        state = ESprite.State.IDLE;
        if (target != null) {
            target.onRelieve ();
        }
        if (isPlayDie) {
            IamDead ();
            battle.someOneDead(this);
        }

        releasPathManger ();

    }

    public void releasPathManger () {
    }

    /// <summary>
    /// Hides this object and plays a death effect from CharacterPool at the role's position under
    /// the battle.
    /// </summary>
    public void IamDead () {
        FPublic.playSound (mAttr.data.DieEffect);
        if (role != null) {
            //die effect
            NGUITools.SetActive (gameObject, false);
            SFCharacterDie sfDie = CharacterPool.borrowDie();
            sfDie.transform.parent = battle.transform;
            sfDie.transform.localScale = Vector3.one;
            sfDie.transform.localEulerAngles = Vector3.zero;
            sfDie.transform.position = role.transform.position;
            sfDie.play();
        }
    }

    //boosters
    public void resetBoost () {
        hurtBoost = 1;
        speedBoost = 0;
    }

    /// <summary>
    /// Arguments are percentages and milliseconds: (150, 20, 3000) gives 1.5x damage and 20% speed
    /// for 3 seconds. A new call restarts the timer.
    /// </summary>
    public void setBoost (int hurtBoost, int speedBoost, int stayTime) {
        this.hurtBoost = (float)hurtBoost / 100;
        this.speedBoost = (float)speedBoost / 100;
        CancelInvoke ("resetBoost");
        Invoke ("resetBoost", (float)stayTime / 1000);
    }

    /// <summary>
    /// Resets the per-life flags and boosts so the object can go through _init again.
    /// </summary>
    public override void clean () {
        resetBoost ();
        preDirec = Utl.Direction.none;
        currDirec = Utl.Direction.stay;
        leader = null;
        isDead = false;
        isArriveTarget = false;
        isFinishInit = false;
        isCanJump = false;
        isCanFly = false;
        isLeader = false;
        isMovingToTroop = false;
        attackerIndex = 0;
        hurtEfficIndex = 0;
        isDoingJumpMagic = false;
    }

    /// <summary>
    /// A null target gives the zero vector. Buildings use FPublic.getArrivePoint against their area
    /// panel, and other units use their own position.
    /// </summary>
    public Vector3 _getTargetArrivePoint (SFUnit target) {
        Vector3 result = Vector3.zero;
        if (target == null) {
            return result;
        }
        result = target.transform.position;
        if (target.isBuilding) {

            SMapUnit mapUnit = (SMapUnit) target;
            if (mapUnit == null) {
                return result;
            }
            result = FPublic.getArrivePoint (this, mapUnit.areaPanel.transform);
        }
        return result;

    }

    /// <summary>
    /// Camp wandering: it runs only while active, in TRAINING and homed in a troop housing. It
    /// walks to the housing point plus a random shift of up to 0.5 (a draw of 60 gives 0.3).
    /// </summary>
    public void moveToTroopHousing () {
        if (isMovingToTroop) {
            return;
        }
        if (!this.gameObject.activeSelf || this._state != ESprite.State.TRAINING) {
            return;
        }

        if (home == null || !(home is STroop_Housing) || mAttr == null) {
            return;
        }

        isMovingToTroop = true;
        isCanJump = true;

        Vector3 targetPos = ((STroop_Housing)home).point.position;

        float randomX = NumEx.NextInt (-100, 100) / 200f;
        float randomY = NumEx.NextInt (-100, 100) / 200f;


        targetPos += new Vector3 (randomX, 0, randomY);

        // Ground units arrive through the OnArriveTarget callback handed to aiPath in _init.
        // Flyers get it directly from reposition.
        if (!mAttr.data.IsFlying) {
            float endEachDis = 20f;
            aiPath.endReachedDistance = endEachDis;
            aiPath.SearchPathWithJump (targetPos);
        }else{
            UpdateRun (targetPos);
            isArriveTarget = false;
            reposition.repositionNow (targetPos, speed, 20, OnMove, OnArriveTarget, true);
        }


    }

    /// <summary>
    /// Reached through OnArriveTarget in TRAINING. It schedules the next walk 2 to 6 seconds later,
    /// which repeats until the state leaves TRAINING.
    /// </summary>
    private void finishMovetoTroop (object obj) {
        idleDirec ();
        currDirec = Utl.Direction.stay;
        isMovingToTroop = false;
        Invoke ("moveToTroopHousing", NumEx.NextInt (2, 6));
    }

    public void setDepth () {
        SDepthManager.setDepth (this.gameObject);
        SDepthManager.setShadeDepth (shadow);
    }

    /// <summary>
    /// When a jumping ground unit's next map cell in its move direction is a wall, the role is
    /// raised to its jump pose and lowered 0.2 seconds later by stopJump.
    /// </summary>
    private void onMoveToBuilding (object obj) {
        setDepth ();
        if (mAttr == null || (mAttr != null && !mAttr.data.IsFlying)) {
            //判断是否往墙走
            Vector3 curPos = transform.localPosition;

            Vector3 curMergePos = transform.position;
            
            Vector2 curPos3D = new Vector2 (transform.position.x, transform.position.z);
            Vector2 desPos = Vector2.zero;

            if (isCanJump && target != null) {
                desPos = new Vector2 (target.transform.position.x, target.transform.position.z);
            } else {
                desPos = new Vector2 (aiPath.GetSeekPosition ().x, aiPath.GetSeekPosition ().z);
            }
            Utl.Direction direc = Utl.getMoveDirection (curPos3D, desPos);
            if (STown.getByMapXyIsWall (curPos.x, curPos.y, direc)) {
                //跳起来
                role.transform.localPosition = role.m_jumpPos;
                //0.2秒后站下来
                CancelInvoke ("stopJump");
                Invoke ("stopJump", 0.2f);
                isJumping = true;
                UpdateRun ();
            } else {
                role.transform.localPosition = role.m_pos;
                isJumping = false;
                UpdateRun ();
            }
        }
    }

    private void stopJump () {
        role.transform.localPosition = role.m_pos;
    }

    /// <summary>
    /// Speed 20 with no boost gives 20 * 2.8 / 10 = 5.6. A speedBoost of 0.2 makes it 6.72.
    /// </summary>
    public float speed {
        get {
            return mAttr.data.Speed * (1 + speedBoost) * 2.8f / 10;
        }
    }

    #region cannon util

    /// <summary>
    /// Short knockback of randomX / 20 and randomY / 20 (randomX -7 gives -0.35) at 25 times speed,
    /// with no callbacks.
    /// </summary>
    public void cannonBurst () {
        Vector3 sArr;
        sArr = transform.localPosition + new Vector3 (randomX / 20f, randomY / 20f, 0);
         reposition.repositionNow(sArr, speed * 25, 5, null, null, false);
         
    }

    #endregion cannon util


    #region flyout util
    /// <summary>
    /// Death by trap: _onDead(false) skips the normal effect, then the body is thrown down to y
    /// -1400 along SCfg.self.paraCurve. Death is reported only when the flight ends.
    /// </summary>
    public void flyout () {
        _onDead (false);
        NGUITools.SetActive (shadow.gameObject,false);
        NGUITools.SetActive (ProgressBar_Life.gameObject, false);
        FPublic.playSound (mAttr.data.DieEffect);
        role.trap (currDirec);
        flyDelta = 0;
        Vector3 sArr;
        sArr = new Vector3 (transform.localPosition.x + (randomX * 50), -1400, -200);
        reposition.repositionNow(sArr, speed * 20, arriveDistance, OnFlyout, OnFinishFlyout, false, SCfg.self.paraCurve);
    }

    /// <summary>
    /// The value from reposition is added to 1 on every axis of the scale.
    /// </summary>
    void OnFlyout (object obj) {
        float scale = ((float)obj);
        transform.localScale = new Vector3 (1 + scale, 1 + scale, 1 + scale);
    }

    void OnFinishFlyout (object obj) {
        transform.localScale = Vector3.one;
        NGUITools.SetActive (shadow.gameObject,true);
        NGUITools.SetActive (this.gameObject, false);
        battle.someOneDead (this);
    }
    #endregion flyout util


    /// <summary>
    /// stayTime is in hundredths of a second: 500 gives 5 seconds. isCanFly is set before the new
    /// search, so the chosen target is reached by straight repositioning.
    /// </summary>
    public void jumpMagic (int stayTime) {
        if (isDoingJumpMagic) {
            return;
        }
        isDoingJumpMagic = true;
        isCanFly = true;
        doSearchTargert ();
        role.transform.localPosition = role.m_jumpPos;
        this.CancelInvoke ("disappearJump");
        Invoke ("disappearJump", (float)stayTime / 100);
    }

    public void disappearJump () {
        isDoingJumpMagic = false;
        isCanFly = false;
    }


}
