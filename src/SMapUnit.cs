/*
 * Sets up units placed on the town grid, lets the player lift, drag and drop them, and runs their
 * defensive attacks in battle. init resets a reused unit, builds subtype animations and defender
 * roles through runtime type tests, and places it at initXY plus the grid offset. It then either
 * claims the unit's lattice cells (load) or lifts the unit for placement with the add panel (add).
 * OnDrag turns scaled pointer deltas into whole grid steps and tints the footprint; the OnPress
 * release commits cells, the A* graph and the server position, and loseFocus puts an invalid drop
 * back at orgXY. GLVar.selectedUnit, GLVar.state and STown.self.selectWalls are shared by all of
 * these and must stay consistent. In battle _doSearchTargert locks the nearest unit in range,
 * _doAttack fires a pooled bullet and schedules continueAttack by AttackSpeed, and onfinishFire
 * applies the damage.
 */
using UnityEngine;
using System.Collections;
using System;
using JsonFx.Json;
using Database;
using data;
using pumpkin.events;

/// <summary>
/// Subtypes are told apart by runtime type tests (this is SCannon and so on) rather than overrides.
/// A subtype therefore gets no special setup, pooling, bullet or attack animation unless it has a
/// branch in init, delUnit, _doAttack, continueAttack or _doSearchTargert.
/// </summary>
public abstract class SMapUnit : SFUnit
{
    public GameObject mainPanel;
    public ArrowScript arrow;
    public SShadow shadowSprite;
    public STurf turfSprite;
    public UITiledSprite tiled;
    public UISlider slider;
    public bool isClick;
    public GameObject door;
    public bool isDrag;
    public UILabel nameLabel;
    public UILabel lvlLabel;
    public UILabel timeLabel;
    public AreaPanel areaPanel;
    public Panel_Charge panelCharge;
    public PromptPanelScript promptPanel;
    public SRuins ruinsSprite;
    public SFWorker sfWorker;
    public FenceConst fc; // 栅栏

    public UIPanel edge;

    public GameObject accelerationEffects;

    private bool buildState = false;
    public bool isBuildState
    {
        get
        {
            return buildState;
        }
        set
        {
            buildState = value;
        }
    }

    /// <summary>
    /// Raised by Start so its body runs only once, whether Unity calls Start or init calls it
    /// first.
    /// </summary>
    public bool isSpell;
    bool runStart;

    //------------------判断是否滑动------------------------
    private bool isOkMove = false;      //判断物件能不能移动
    /// <summary>
    /// Set true once a single drag delta exceeds 8 units. While it is true, the release is not
    /// treated as a tap that selects or deselects the unit.
    /// </summary>
    public bool isDragFunction = false;
    /// <summary>
    /// Set by OnDrag after a grid step. On a valid release it makes OnPress send the new position
    /// with SubmitCoordinate(true), and every release clears it again.
    /// </summary>
    public bool isSubmit;
    //---------------------------
    private bool isPutDownState = true; //判断放下物件是否符合格子规定
    /// <summary>
    /// These hold the labels' prefab positions, captured once in Start. init resets the labels to
    /// them before applying its 30-unit downward offsets, so a pooled unit initialised many times
    /// does not drift its labels further down each time.
    /// </summary>
    UnityEngine.Vector3 initlabelName = UnityEngine.Vector3.zero;
    UnityEngine.Vector3 initlabelLvl = UnityEngine.Vector3.zero;
    
    /// <summary>
    /// init also calls this directly, because the labels must be captured before init offsets them;
    /// the runStart guard turns the later engine call into a no-op.
    /// </summary>
    void Start()
    {
        try
        {
            if (runStart){
                return;
            }
            runStart = true;
            
            if (nameLabel != null)
            {
                initlabelName = nameLabel.transform.localPosition;
            }
            if (lvlLabel != null)
            {
                initlabelLvl = lvlLabel.transform.localPosition;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public bool IsPutDownState
    {
        get
        {
            return isPutDownState;
        }
        set
        {
            isPutDownState = value;
        }
    }

    private bool isUp = true;
    public bool IsUp
    {
        get
        {
            return isUp;
        }
        set
        {
            isUp = value;
        }
    }

    /// <summary>
    /// When true, init starts the regenBuilding countdown (except for walls in load mode), and
    /// OnPress ignores every press until the countdown clears it.
    /// </summary>
    public bool regen;
    public GameObject Obstacle;
    private WallScript _wallScript = null;
    /// <summary>
    /// init fills this from GetComponent for walls only; every wall-only path dereferences it
    /// without a null check.
    /// </summary>
    public WallScript wallScript
    {
        get
        {
            return _wallScript;
        }
        set
        {
            _wallScript = value;
        }
    }
    /// <summary>
    /// Grid coordinates of the committed cell, as returned by STown.addLattice or STown.getByMapXy.
    /// SubmitCoordinate truncates them to int for the stored record and the server.
    /// </summary>
    public UnityEngine.Vector2 mapXY = UnityEngine.Vector2.zero;

    //-------------拖动需要-------------
    protected UnityEngine.Vector3 initXY = UnityEngine.Vector3.zero;
    /// <summary>
    /// initXY is the rounded local position the unit had before init added its grid offset.
    /// poor(position, initXY) turns any position back into an offset from that origin, which is the
    /// form STown's grid functions take.
    /// </summary>
    public UnityEngine.Vector3 InitXY
    {
        set
        {
            initXY = value;
        }
        get
        {
            return initXY;
        }

    }
    /// <summary>
    /// Current position while dragging, with z lifted to -700 while the unit is picked up. It is
    /// copied to orgXY only when a drop is committed.
    /// </summary>
    public UnityEngine.Vector3 nowXY;
    /// <summary>
    /// Last committed local position; loseFocus moves an invalid drop back here and reclaims cells
    /// from it.
    /// </summary>
    public UnityEngine.Vector3 orgXY = UnityEngine.Vector3.zero;
    /// <summary>
    /// World position of the last commit. OnPress updates the A* graph once around this old spot
    /// and once around the new spot before replacing it.
    /// </summary>
    private UnityEngine.Vector3 orgXY2 = UnityEngine.Vector3.zero;
    /// <summary>
    /// The z value to restore when the unit is put down. It is recorded before init lifts the unit
    /// and on presses made while the placement is valid.
    /// </summary>
    private float orgZ;

    /// <summary>
    /// sun_x and sun_y collect scaled drag movement not yet turned into grid steps. width 27 and
    /// height 21 are the step sizes, and is_x and is_y flip on each use so parity corrections
    /// alternate direction.
    /// </summary>
    private float sun_x = 0;
    private float sun_y = 0;
    private float width = 27;
    private float height = 21;
    private bool is_x = true;
    private bool is_y = true;

    protected UnityEngine.Vector3 nameXY = UnityEngine.Vector3.zero;
    protected UnityEngine.Vector3 lvlXY = UnityEngine.Vector3.zero;
    /// <summary>
    /// Bounce tween from 1.2 times the panel's scale back to its scale over 0.8 s. It stays
    /// disabled until Reset and Play on placement or selection.
    /// </summary>
    protected TweenScale twScale = null; //缩放小动画

    /// <summary>
    /// Range overlays shown with selection and hidden on load and deselection. They are
    /// null-checked everywhere, since this class never assigns them.
    /// </summary>
    protected RangePanel rangePanel = null;
    protected RangePanel minRangePanel = null;

    public bool isRB = false;
    public SRole sRole;
    /// <summary>
    /// regenBuilding counts nowRegenTime down by one per call and derives progress as 1 -
    /// nowRegenTime / regenTime.
    /// </summary>
    protected float regenTime = 0f;
    protected float nowRegenTime = 0f;

    /// <summary>
    /// Extra animation roles: archer or wizard defenders, or the tesla movie role. The next init
    /// destroys and clears them, and finishGridMovieClip switches behaviour on whether this list is
    /// empty.
    /// </summary>
    public ArrayList sRoles = new ArrayList();

    private bool isPressedState = false;    //判断是否当前按下物件
    private bool chargeResources = false;   //判断则否需要收集物品
    private bool isClickGuide = false;      //判断更新完时候是否是点击事件

    /// <summary>
    /// Clears the enemy lock and treats the next gesture as a tap, so a pooled unit does not carry
    /// combat state from its previous use.
    /// </summary>
    public override void clean()
    {
        try
        {
            base.clean();
            isHaveEnemy = false;
            isDragFight = true;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Prepares a possibly reused unit for grid cell x, y. It resets state, builds subtype visuals
    /// and roles, positions the unit and hides its labels and overlays. load claims the lattice at
    /// once; add lifts the unit for placement and makes it the selected unit. The method ends by
    /// applying mode limits on dragging and clicking, setting GLVar.state to the given state, and
    /// starting regeneration. Any exception stops the remaining steps and is only logged.
    /// </summary>
    public void init(float x, float y, string name, int lvl, STown.State state, bool isBuild = false)
    {
        try
        {
            Start();
            clean();

            // A tesla tower's role lives on its own movie object, which is reused through
            // GetComponent below. Destroying child.gameObject would remove that movie, so tesla
            // roles are kept and only the list is cleared.
            foreach (SRole child in sRoles)
            {
                if (this is STesla_Tower)
                {
                    continue;
                }
                GameObject.Destroy(child.gameObject);
            }

            // Removes any colour component a previous life bar left on the slider; setLifeBar adds
            // a fresh one when damage is shown again.
            if (slider != null)
            {
                UISliderColors uis = slider.GetComponent<UISliderColors>();
                if (uis != null)
                {
                    GameObject.Destroy(uis);
                }
            }

            sRoles.Clear();
            // Only one unit may wait for placement at a time. If another unit is already pending
            // in add state and this one is being added too, the old one is cancelled and pooled
            // through delUnit.
            if (GLVar.state == STown.State.add && state == STown.State.add && GLVar.selectedUnit is SMapUnit)
            {
                SMapUnit mapUnit = (SMapUnit)GLVar.selectedUnit;
                mapUnit.delUnit();
            }

            // The two base per-battle counters are reset so a reused unit starts its effect and
            // hit bookkeeping from zero.
            hurtEfficIndex = 0;
            attackerIndex = 0;

            // Collected before the wall branch, which re-skins every child sprite except
            // mainSprite with the level's attach sprite and scale.
            UISprite[] allSprite = mainPanel.GetComponentsInChildren<UISprite>();
            if (this is STown_Hall)
            {
                STown_Hall sth = (STown_Hall)this;
                sth.controlSmoke();
            }
            if (this is SSpell_Forge)
            {
                SSpell_Forge ssf = (SSpell_Forge)this;
                ssf.controlWater();
            }
            if (this is Wall)
            {
                // Wall looks are chosen by level from Wall.wallResources; when the lookup gives
                // null the wall keeps its current sprites and positions.
                WallResources wres = (WallResources)Wall.wallResources[lvl];
                if (wres != null)
                {
                    UISprite mainSpriteTmp = mainPanel.transform.Find("mainSprite").GetComponent<UISprite>();
                    mainSpriteTmp.spriteName = wres.mainSprite;
                    mainPanel.gameObject.transform.localPosition = wres.mainPosition;
                    mainSpriteTmp.gameObject.transform.localScale = wres.mainLocalScale;
                    wallScript = this.gameObject.GetComponent<WallScript>();
                    if (wallScript != null)
                    {
                        wallScript.bottomLeft.gameObject.transform.localPosition = wres.bottomLeftPosition;
                        wallScript.bottomRight.gameObject.transform.localPosition = wres.bottomRightPosition;
                    }
                    foreach (UISprite tmp in allSprite)
                    {
                        if (tmp.name != "mainSprite")
                        {
                            tmp.spriteName = wres.attachSprite;
                            tmp.gameObject.transform.localScale = wres.attachLocalScale;
                        }
                    }
                    // While a wall is still being placed its two connector objects stay hidden; a
                    // placed wall runs WallScript.init with Type.init instead.
                    if (state == STown.State.add)
                    {
                        NGUITools.SetActive(wallScript.bottomLeft, false);
                        NGUITools.SetActive(wallScript.bottomRight, false);
                    }
                    else
                    {
                        wallScript.init(this, WallScript.Type.init);
                    }
                }
            }
            
            // mainPanel must hold a child named mainSprite. Without it, GetComponent on the null
            // Transform throws, and the rest of init is skipped through the catch.
            Transform tms = mainPanel.transform.Find("mainSprite");
            MovieClipBehaviour movieClip = tms.GetComponent<MovieClipBehaviour>();
            // Only an animated main sprite gets an SRole. One left from a previous init is reused
            // rather than added again.
            if (movieClip != null)
            {
                sRole = tms.gameObject.GetComponent<SRole>();
                if (sRole == null)
                {
                    sRole = tms.gameObject.AddComponent<SRole>();
                }

                //初始化 mc进程
                if (this is SMortar || this is SBow || this is SCannon || this is SEjector)
                {
                    if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || UIPGuide.self.isGuide())
                    {
                        sRole.init(this.lvl, null, new CallbackNoneParam(finishGridMovieClip), this, true);
                    }
                    else
                    {
                        sRole.init(this.lvl, null, null, this, true);
                    }
                }
                else
                {
                    if (this is SAlliance_Castle)
                    {
                        // The alliance castle's role is initialised with one level above the
                        // unit's lvl.
                        sRole.init(this.lvl + 1, null, null, this, true);
                    }
                    else
                    {
                        sRole.init(this.lvl, null, null, this, true);
                    }
                }

                // A gold mine starts its work animation, which is stopped again while it is being
                // built or regenerating.
                if (this is SGold_Mine)
                {
                    sRole.work();
                    if (isBuild || regen)
                    {
                        sRole.stop();
                    }
                }
                if (this is SElixir_Pump)
                {
                    SElixir_Pump se = (SElixir_Pump)this;

                    // The pump's fill ratio picks the storage animation: up to 0.3 is Work, up to
                    // 0.6 is Half, anything above is Full, so 0.45 gives Half. In load mode this
                    // runs only while the pump is cooling down or regenerating.
                    if (GLVar.currMode != GLVar.Mode.load || se.stBuilding.cooldown > 0 || regen)
                    {
                        float p = se.nowResources / se.maxResources;
                        string action = string.Empty;
                        if (p <= 0.3f)
                        {
                            action = "Work";
                        }
                        else if (p <= 0.6f)
                        {
                            action = "Half";
                        }
                        else
                        {
                            action = "Full";
                        }
                        if (action != null)
                        {
                            sRole.storage(action);
                        }
                    }
                    if (isBuild || regen)
                    {
                        sRole.stop();
                    }
                }
                // A unit being added shows a preview pose: storages at percent10, mines and pumps
                // working.
                if (state == STown.State.add)
                {
                    if (this is SGold_Storage || this is SElixir_Storage)
                    {
                        sRole.storage("percent10");
                    }
                    else if (this is SGold_Mine)
                    {
                        sRole.work();
                    }
                    else if (this is SElixir_Pump)
                    {
                        sRole.work();
                    }
                }
                // These building types settle into the idle animation, using the method name ldle
                // as it stands.
                if (this is SSpell_Forge || this is SAir_Defense || this is SBarrack || this is SAlliance_Castle || this is SLaboratory || this is STown_Hall || this is STroop_Housing || this is SWizard_Tower || this is SArcher_Tower)
                {
                    sRole.ldle();
                }
                // The tesla tower and the three trap types share one rule: hidden during fight and
                // playback, otherwise palyDial.
                if (this is STesla_Tower)
                {
                    STesla_Tower sts = (STesla_Tower)this;

                    if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                    {
                        sts.hide();
                    }
                    else 
                    {
                        sts.palyDial();
                    }
                }
                if (this is STrap)
                {
                    if (this is SEjector)
                    {
                        SEjector se = (SEjector)this;

                        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                        {
                            se.hide();
                        }
                        else
                        {
                            se.palyDial();
                        }
                    }
                    if (this is Mine)
                    {
                        Mine mA = (Mine)this;

                        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                        {
                            mA.hide();
                        }
                        else
                        {
                            mA.palyDial();
                        }
                    }
                    if (this is Superbomb)
                    {
                        Superbomb sA = (Superbomb)this;

                        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
                        {
                            sA.hide();
                        }
                        else
                        {
                            sA.palyDial();
                        }
                    }
                }
            }

            if (this is SWorker_Building)
            {
                SWorker_Building sw = (SWorker_Building)this;
                NGUITools.SetActive(sw.movie.gameObject, true);
            }
            
            // Defender count and character come from the building data. Low-resource mode forces
            // defender level 1. coordinates must hold at least DefenderCount entries, since each
            // defender is placed at coordinates[i].
            if (this is SArcher_Tower)
            {
                SArcher_Tower sat = (SArcher_Tower)this;

                Database.Building building = sat.stBuilding.building();
                string defenderCharacter = building.DefenderCharacter;
                int defenderCharacterLvl = 1;
                if (!SCfg.isLowResource)
                {
                    defenderCharacterLvl = building.DefenderCharacterLvl;
                }
                int defenderCount = building.DefenderCount;

                ArrayList coordinates = SArcher_Tower.getSoldierCoordinates(this.lvl);

                //创建出碉楼防士
                for (int i = 0; i < defenderCount; i++)
                {
                    GameObject dc = Utl.cloneRes("ui/prefab/" + defenderCharacter);
                    if (dc != null)
                    {
                        GameObject obj = STown.cloneRes(dc, mainPanel.transform);

                        MovieClipBehaviour movie = obj.GetComponent<MovieClipBehaviour>();
                        SRole role = dc.AddComponent<SRole>();
                        dc.transform.localPosition = (Vector3)coordinates[i];
                        // Only the first defender's role carries finishGridMovieClip, so one
                        // defender's animation end drives the tower's attack for all of them.
                        if (i == 0)
                        {
                            role.init(defenderCharacterLvl, null, new CallbackNoneParam(finishGridMovieClip), this, false);
                        }
                        else
                        {
                            role.init(defenderCharacterLvl, null, null, this, false);
                        }
                        sRoles.Add(role);
                    }
                }
            }

            // Same defender setup as the archer tower, but every wizard defender goes to the fixed
            // point (7.5, 45, -10).
            if (this is SWizard_Tower)
            {
                SWizard_Tower sat = (SWizard_Tower)this;

                Database.Building building = sat.stBuilding.building();
                string defenderCharacter = building.DefenderCharacter;
                int defenderCharacterLvl = 1;
                if (!SCfg.isLowResource)
                {
                    defenderCharacterLvl = building.DefenderCharacterLvl;
                }
                int defenderCount = building.DefenderCount;
                //创建出法师防士
                for (int i = 0; i < defenderCount; i++)
                {
                    GameObject dc = Utl.cloneRes("ui/prefab/" + defenderCharacter);
                    if (dc != null)
                    {
                        GameObject obj = STown.cloneRes(dc, mainPanel.transform);

                        MovieClipBehaviour movie = obj.GetComponent<MovieClipBehaviour>();
                        SRole role = dc.AddComponent<SRole>();
                        dc.transform.localPosition = new Vector3(7.5f, 45, -10);
                        if (i == 0)
                        {
                            role.init(defenderCharacterLvl, null, new CallbackNoneParam(finishGridMovieClip), this, false);
                        }
                        else
                        {
                            role.init(defenderCharacterLvl, null, null, this, false);
                        }
                        sRoles.Add(role);
                    }
                }
            }

            // teslaCc is fixed at 1: a single role on the tesla movie object, added to sRoles so
            // finishGridMovieClip takes its role-list branch for this tower.
            if (this is STesla_Tower)
            {
                STesla_Tower sta = (STesla_Tower)this;
                int teslaCc = 1;
                for (int i = 0; i < teslaCc; i++)
                {
                    SRole role = sta.movie.gameObject.GetComponent<SRole>();
                    if (role == null)
                    {
                        role = sta.movie.gameObject.AddComponent<SRole>();
                    }
                    role.init(this.lvl, null, new CallbackNoneParam(finishGridMovieClip), this, true);
                    sRoles.Add(role);
                }
            }
            
            // from and to are read from the panel's scale at this moment, so the bounce always
            // ends at that scale.
            twScale = mainPanel.gameObject.AddComponent<TweenScale>();
            twScale.method = UITweener.Method.BounceIn;
            twScale.style = UITweener.Style.Once;
            twScale.duration = 0.8f;
            twScale.from = mainPanel.transform.localScale * 1.2f;
            twScale.to = mainPanel.transform.localScale;
            twScale.enabled = false;


            // The origin is rounded to whole units so offsets computed by poor stay integral; an x
            // of 12.6 becomes 13.
            initXY = gameObject.transform.localPosition; //初始化位置
            initXY.x = Mathf.RoundToInt(initXY.x);
            initXY.y = Mathf.RoundToInt(initXY.y);
            initXY.z = Mathf.RoundToInt(initXY.z);

            // The unit sits at the rounded origin plus the grid offset of (x, y). nowXY, orgXY and
            // orgXY2 all start here, so cancelling the first drag returns the unit to this spot.
            gameObject.transform.localPosition = initXY + STown.getByXy(x, y);//设置位置
            nowXY = gameObject.transform.localPosition;

            orgXY = nowXY;      //初始化
            orgXY2 = gameObject.transform.position;

            if (arrow != null)
            {
                arrow.gameObject.SetActive(false);//隐藏图片标志
            }
            if (lvlLabel != null)
            {
                lvlLabel.transform.localPosition = initlabelLvl;
                lvlXY = lvlLabel.transform.localPosition;
                // The level label is set 30 units below its captured position. Resetting to
                // initlabelLvl first keeps repeated init calls from stacking the offset.
                lvlLabel.transform.localPosition = lvlXY - new Vector3(0f, 30f, 0f);
                lvlLabel.text = "level " + lvl;
                lvlLabel.gameObject.SetActive(false);
            }
            if (timeLabel != null)
            {
                timeLabel.gameObject.SetActive(false);
            }
            if (nameLabel != null)
            {
                nameLabel.transform.localPosition = initlabelName;
                // Non-building units drop their name label an extra 30 units. Their label ends 60
                // below the captured position, while a building's ends 30 below.
                if (!(this is SBuilding))
                {
                    Vector3 labelNameOffset = nameLabel.transform.localPosition;
                    nameLabel.transform.localPosition = labelNameOffset - new Vector3(0f, 30f, 0f);
                }
                nameXY = nameLabel.transform.localPosition;
                nameLabel.transform.localPosition = nameXY - new Vector3(0f, 30f, 0f);
                nameLabel.text = name;
                NGUITools.SetActive(nameLabel.gameObject, false);
            }

            if (rangePanel != null)
            {
                NGUITools.SetActive(rangePanel.gameObject, false);//隐藏格子
            }
            if (minRangePanel != null)
            {
                NGUITools.SetActive(minRangePanel.gameObject, false);//隐藏格子
            }
            if (tiled != null)
            {
                NGUITools.SetActive(tiled.gameObject, false);//隐藏格子
            }
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, false);
            }
            //防止添加出现红色格子
            if (state == STown.State.load)
            {
                if (rangePanel != null)
                {
                    NGUITools.SetActive(rangePanel.gameObject, false);//隐藏格子
                }
                if (minRangePanel != null)
                {
                    NGUITools.SetActive(minRangePanel.gameObject, false);//隐藏格子
                }
                mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this); //建造格子
                setDepth(); //设置深度
            }



            // Placement mode: the unit is lifted, receives the add panel and becomes the selected
            // unit. Its footprint is tinted green or red by whether the current cells are free.
            if (state == STown.State.add)
            {
                if (rangePanel != null)
                {
                    NGUITools.SetActive(rangePanel.gameObject, true);//显示格子
                }
                if (minRangePanel != null)
                {
                    NGUITools.SetActive(minRangePanel.gameObject, true);//显示格子
                }
                // orgZ keeps the resting z so the unit can be lowered again after being lifted to
                // -700.
                orgZ = nowXY.z; //原始坐标
                loseFocus();    //失去选择功能
                twScale.Reset();
                twScale.Play(true);
                if (isDrag && arrow != null)
                {
                    arrow.init();
                    arrow.gameObject.SetActive(true);
                }

                if (this is Wall)
                {
                    BoxCollider box = gameObject.GetComponent<BoxCollider>();
                    if (box != null)
                    {
                        box.size = new Vector3(70, 88, 0);
                    }
                }
                if (shadowSprite != null)// 图片需要居上
                {
                    shadowSprite.gameObject.SetActive(false);
                }
                if (turfSprite != null)
                {
                    turfSprite.gameObject.SetActive(false);
                }

                // z -700 keeps the lifted unit in front while it is placed. panelAdd is
                // re-parented to the unit and given mapUnit so its buttons act on this unit.
                nowXY.z = -700;
                gameObject.transform.localPosition = nowXY;
                STown.self.panelAdd.transform.parent = this.transform;
                STown.self.panelAdd.transform.localPosition = UnityEngine.Vector3.one;

                if (UIPGuide.self.isGuide())
                {
                    STown.self.setmainCamera(this.transform);
                }

                NGUITools.SetActive(STown.self.panelAdd.gameObject, true); 
                STown.self.panelAdd.mapUnit = this;

                UnityEngine.Vector3 addPanelPos = UnityEngine.Vector3.one;

                // Without a name label the add panel goes (tiled._num + 1) * tiled._height above
                // its start of 1. With _num 3 and _height 21 that gives y = 85; with a label it
                // takes the label's y.
                if (nameLabel == null)
                {
                    addPanelPos.y += (tiled._num + 1) * tiled._height;
                }
                else
                {
                    addPanelPos.y = nameLabel.transform.localPosition.y;
                }
                addPanelPos.z = -20;
                STown.self.panelAdd.transform.localPosition = addPanelPos;
                if (tiled != null)
                {
                    tiled.gameObject.SetActive(true);
                    // isPutDownState holds whether the footprint at the current offset is free. It
                    // drives the tint here and the revert decision in loseFocus.
                    isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);
                    if (isPutDownState)
                    {
						if(STown.self.panelAdd != null)STown.self.panelAdd.addSprite.color = Utl.newColor(255f,255f,255f);
                        tiled.color = Utl.newColor(0f, 255f, 0f); //绿色格子
                    }
                    else
                    {
						if(STown.self.panelAdd != null)STown.self.panelAdd.addSprite.color = Utl.newColor(86f, 103f, 78f);
                        tiled.color = Utl.newColor(255f, 34f, 47f); //红色格子
                    }
                }
                // Selecting the new unit lets a later loseFocus, delUnit or putDown find it
                // through GLVar.selectedUnit.
                GLVar.selectedUnit = this; //设为选择物件 
                UIPGuide.self.setNextArrow();
            }

            if (this is Wall)
            {
                if (state == STown.State.add)
                {
                    NGUITools.SetActive(wallScript.bottomLeft, false);
                    NGUITools.SetActive(wallScript.bottomRight, false);
                }
                else
                {
                    wallScript.init(this, WallScript.Type.init);
                }
            }
            

            // A unit below level 1 cannot be dragged, no unit can be dragged while visiting, and
            // no unit is clickable in playback.
            if (lvl < 1)
            {
                isDrag = false; //当物件不可使用时候不能拖动
            }
            //拜访状态下物件不能拖动
            if (GLVar.currMode == GLVar.Mode.visit)
            {
                if (isDrag)
                {
                    isDrag = false;
                }
            }
            if (GLVar.currMode == GLVar.Mode.playBack)
            {
                if (isClick)
                {
                    isClick = false;
                }
            }
            // The town-wide interaction state is overwritten with this call's state, so the last
            // unit initialised decides it.
            GLVar.state = state;
            base.battle = SCfg.self.battle;
            base.defense = SCfg.self.battle.defense;

            // Walls loaded in load mode never regenerate; other units flagged regen begin the
            // regenBuilding countdown here.
            if (this is Wall && GLVar.currMode == GLVar.Mode.load)
            {
                regen = false;
            }
            else if (regen)
            {
                regenBuilding();
            }

            // With newbie at 5, a loaded finished cannon moves newbie to 6, while a cannon still
            // being built becomes the selected unit.
            if (StorageStruct.my.newbie == 5)
            {
                if (this is SCannon)
                {
                    if (state == STown.State.load)
                    {
                        if (isBuild != true)
                        {
                            StorageStruct.my.newbie = 6;
                        }
                        else
                        {
                            GLVar.selectedUnit = this;
                        }

                    }
                }
            }

            this.gameObject.SetActive(true);

            // Both z values are reset on every init: the main panel to 0 and the tiled footprint
            // to 3.
            Vector3 mainPanelPos = mainPanel.transform.localPosition;
            mainPanelPos.z = 0;
            mainPanel.transform.localPosition = mainPanelPos;

            Vector3 tiledPos = tiled.transform.localPosition;
            tiledPos.z = 3f;
            tiled.transform.localPosition = tiledPos;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// A countdown that repeats itself by Invoke once per second, but only in load mode; in any
    /// other mode it stops until called again. When it reaches zero it restarts the building's
    /// production and construction tasks. If nowRegenTime is already 0 on the first call, it
    /// completes at once.
    /// </summary>
    private void regenBuilding()
    {

        try
        {
            if (nowRegenTime > 0)
            {
                // The first call (counter still at its full value) swaps the building for its
                // ruins.
                if (nowRegenTime == regenTime)
                {
                    if (mainPanel != null)
                    {
                        NGUITools.SetActive(mainPanel.gameObject, false);
                        if (shadowSprite != null)
                        {
                            NGUITools.SetActive(shadowSprite.gameObject, false);
                        }
                        if (ruinsSprite != null)
                        {
                            NGUITools.SetActive(ruinsSprite.gameObject, true);
                        }
                    }
                }
                if (GLVar.currMode == GLVar.Mode.visit)
                {
                    regen = false;
                }

                nowRegenTime--;

            }

            if (nowRegenTime > 0)
            {
                if (GLVar.currMode == GLVar.Mode.load)
                {
                    // The counter is decremented before progress is computed. With regenTime 10
                    // and nowRegenTime now 6, progress is 0.4; above 0.3 the building is shown
                    // again over its ruins.
                    float nowReg = 1.0f - (nowRegenTime / regenTime);
                    if (slider != null)
                    {
                        NGUITools.SetActive(slider.gameObject, true);
                        if (nowReg > 0.3f)
                        {
                            NGUITools.SetActive(mainPanel.gameObject, true);
                            if (shadowSprite != null)
                            {
                                NGUITools.SetActive(shadowSprite.gameObject, true);
                            }
                            if (ruinsSprite != null)
                            {
                                NGUITools.SetActive(ruinsSprite.gameObject, false);
                            }
                        }
                        setLifeBar(nowReg);
                    }
                    Invoke("regenBuilding", 1f);
                }
            }
            else
            {
                // On completion the slider colour component is disabled and the foreground reset
                // to green, so the bar looks like a normal progress bar next time.
                regen = false;
                if (slider != null)
                {
                    UISliderColors uis = slider.gameObject.GetComponent<UISliderColors>();
                    if (uis != null)
                    {
                        UISprite foreground = slider.transform.Find("Foreground").GetComponent<UISprite>();
                        if (foreground != null)
                        {
                            foreground.color = Color.green;
                        }

                        uis.enabled = false;
                    }
                    NGUITools.SetActive(slider.gameObject, false);
                }

                if (this is SBarrack)
                {
                    SBarrack sb = (SBarrack)this;
                    sb.initTrainingCharateInvoke(null, null);
                }
                if (this is SLaboratory)
                {
                    SLaboratory sla = (SLaboratory)this;
                    sla.initLaboratoryInvoke(null, null);
                }
                if (this is SSpell_Forge)
                {
                    SSpell_Forge ssf = (SSpell_Forge)this;
                    ssf.initMakingSpellInvoke(null, null);
                }
                if (this is SGold_Mine)
                {
                    // The Contains checks keep a mine or pump from being listed twice when
                    // regeneration completes more than once.
                    if (!GLVar.goldMines.Contains(this))
                    {
                        GLVar.goldMines.Add(this);
                    }
                    SGold_Mine sgm = (SGold_Mine)this;
                    sgm.resourcesTask();
                }
                if (this is SElixir_Pump)
                {
                    if (!GLVar.elixirPumps.Contains(this))
                    {
                        GLVar.elixirPumps.Add(this);
                    }
                    SElixir_Pump sep = (SElixir_Pump)this;
                    sep.resourcesTask();
                }
                // A building that was still under construction when regeneration began resumes
                // construction through STown.buildBuilding.
                if (this is SBuilding)
                {
                    SBuilding sbuilding = (SBuilding)this;
                    if (sbuilding.stBuilding.cooldown > 0)
                    {
                        STown.buildBuilding(sbuilding, sbuilding.stBuilding);
                    }
                }
            }


        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Set when a looping explosion reaches its last frame, so enterFarme can finish once the clip
    /// wraps to frame 1.
    /// </summary>
    bool isLastFrame = false;
    public MovieClipBehaviour explosionMovieClip;
    /// <summary>
    /// Called when an attack animation finishes. A single-role defence fires only while in the
    /// attack state. With several roles, one attack fires when any of them is in the attack state.
    /// </summary>
    private void finishGridMovieClip()
    {
        try
        {
            // The single-role path fires only when no extra roles exist, which rules out archer,
            // wizard and tesla towers.
            if (sRole != null && sRoles.Count == 0 && sRole.state == SRole.State.Attack)
            {
                doAttack();

                if (this is SMortar)
                {
                    SMortar sm = (SMortar)this;
                    sm.palyDial2();
                }
                if (this is SCannon)
                {
                    SCannon sc = (SCannon)this;
                    sc.palyDial2();
                }
                if (this is SBow)
                {
                    SBow sb = (SBow)this;
                    sb.palyDial2();
                }
                if (this is SEjector)
                {
                    SEjector se = (SEjector)this;
                    se.hide();
                }
            }
            bool attacked = false;
            // doAttack runs at most once per callback, but the tower's dial method is called once
            // for every role in the list, whatever that role's state.
            foreach (SRole srole in sRoles)
            {
                if (srole.state == SRole.State.Attack && !attacked)
                {
                    doAttack();
                    attacked = true;
                }
                if (this is SArcher_Tower)
                {
                    SArcher_Tower sat = (SArcher_Tower)this;
                    sat.palyDial2();
                }
                if (this is SWizard_Tower)
                {
                    SWizard_Tower sat = (SWizard_Tower)this;
                    sat.palyDial2();
                }
                if (this is STesla_Tower)
                {
                    STesla_Tower sts = (STesla_Tower)this;
                    sts.palyDial();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Stays true unless a drag delta above 10 is seen. In fight mode a release only counts as
    /// clicking the building while it is still true.
    /// </summary>
    bool isDragFight = true;
    /// <summary>
    /// Moves the selected unit, or the whole selected wall line, in whole lattice steps. Scaled
    /// movement collects in sun_x and sun_y and is spent as 27 by 21 steps. A step is taken only
    /// when both step counts are even, or both odd after a parity correction, so the unit always
    /// lands on a lattice cell.
    /// </summary>
    private void OnDrag(Vector2 delta)   //屏幕拾取物体时移动
    {
        try
        {
            // Checked before the mode test so fight mode also knows the gesture was a drag.
            if (delta.magnitude > 10f)
            {
                isDragFight = false;
            }
            if (GLVar.currMode != GLVar.Mode.load)
            {
                return;
            }

            // In load state a drag only moves a unit that saw its own press (isPressedState is set
            // at the end of OnPress).
            if (GLVar.state == STown.State.load && !isPressedState)
            {
                return;
            }

            if (delta.magnitude > 8f)
            {
                isDragFunction = true;
            }

            // Drag speed follows zoom: at orthographic size 333 the delta is unchanged, at 666 it
            // is doubled.
            delta *= SCfg.self.mainCamera.camera.orthographicSize / 333f;

            // In line mode only walls in the selected line respond; otherwise only the selected
            // unit, and only if it may be dragged.
            if (GLVar.state == STown.State.selectLine)
            {
                if (!STown.self.selectWalls.Contains(this))
                {
                    return;
                }
            }else if (GLVar.selectedUnit != this || !isDrag)
            {
                return;
            }
            sun_x += delta.x;
            sun_y += delta.y;


            SCfg.self.panelScreemProc.SetActive(false);

            int val_x = (int)(sun_x / width);
            int val_y = (int)(sun_y / height);

            bool isC = false;

            // Diagonal case. With sun_x 30 and sun_y 45, val_x is 1 and val_y is 2; the odd x is
            // raised to 2, so the unit moves 54 and 42. That leaves sun_x at -24 and sun_y at 3.
            if (Math.Abs(sun_x) >= width && Math.Abs(sun_y) >= height)
            {
                if (val_x % 2 == 0 && val_y % 2 != 0)
                {
                    if (is_x)
                    {
                        val_y++;
                        is_x = false;
                    }
                    else
                    {
                        val_y--;
                        is_x = true;
                    }
                }
                if (val_y % 2 == 0 && val_x % 2 != 0)
                {
                    if (is_y)
                    {
                        val_x++;
                        is_y = false;
                    }
                    else
                    {
                        val_x--;
                        is_y = true;
                    }
                }
                float cXx = width * val_x;
                nowXY.x += cXx;
                sun_x -= cXx;
                float cYy = height * val_y;
                nowXY.y += cYy;
                sun_y -= cYy;
                isC = true;
            }
            else if (val_x != 0 && val_x % 2 == 0 && Math.Abs(sun_y) < height)
            {
                float cXx = width * val_x;
                nowXY.x += cXx;
                sun_x -= cXx;
                isC = true;
            }
            else if (Math.Abs(sun_x) < width && val_y % 2 == 0 && val_y != 0)
            {
                float cYy = height * val_y;
                nowXY.y += cYy;
                sun_y -= cYy;
                isC = true;
            }

            if (isC)
            {
                // The new offset is turned into grid coordinates, and val is the change from the
                // committed mapXY. Other walls in the line are moved by the same grid change from
                // their own mapXY.
                UnityEngine.Vector2 vv = poor(nowXY, initXY);
                UnityEngine.Vector2 val = STown.getByMapXy(vv.x, vv.y) - mapXY;

                ArrayList tItems = new ArrayList();
                if (GLVar.state == STown.State.selectLine)
                {
                    tItems = STown.self.selectWalls;
                }
                else
                {
                    tItems.Add(this);
                }
                UIMainBotAnchor.self.hideBottomObj();//隐藏底部信息
                foreach (SMapUnit item in tItems)
                {
                    if (item != this)
                    {
                        UnityEngine.Vector3 val2 = item.mapXY + val;
                        item.nowXY = item.initXY + STown.getByXy(val2.x, val2.y);
                    }
                    //先尝试移除格子

                    if (item.tiled != null)
                    {
                        if (!STown.getPlace(item.poor(item.orgXY, item.initXY), item.tiled._num))
                        {
                            if (GLVar.state == STown.State.load || GLVar.state == STown.State.selectLine)
                            {
                                STown.emptyLattice(item.poor(item.orgXY, item.initXY), item.tiled._num, item);
                            }
                        }
                    }

                }
                bool adds = false;
                foreach (SMapUnit item in tItems)
                {
                    if (item.tiled != null)
                    {
                        item.tiled.gameObject.SetActive(true);

                        // In line mode validity is judged for the whole selected line at once;
                        // otherwise for this unit's footprint.
                        if (GLVar.state == STown.State.selectLine)
                        {
                            if (!adds)
                            {
                                isPutDownState = STown.getPlaceWallLine(STown.self.selectWalls);
                            }
                        }
                        else
                        {
                            isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);
                        }

                        // isClick follows validity. An invalid spot makes the release play the
                        // illegal-position sound and return before anything is committed.
                        if (isPutDownState)
                        {
							item.isClick = true;
                            item.tiled.color = Utl.newColor(0f, 255f, 0f); //绿色格子
							if(STown.self.panelAdd != null)STown.self.panelAdd.addSprite.color = Utl.newColor(255f,255f,255f);
                        }
                        else
                        {
							item.isClick = false;
                            item.tiled.color = Utl.newColor(255f, 34f, 47f); //红色格子
							if(STown.self.panelAdd != null)STown.self.panelAdd.addSprite.color = Utl.newColor(86f, 103f, 78f);
                        }
                        if (item.shadowSprite != null)// 图片需要居上
                        {
                            item.shadowSprite.gameObject.SetActive(false);
                        }
                        if (item.turfSprite != null)
                        {
                            item.turfSprite.gameObject.SetActive(false);
                        }


                        // The item is lifted, and isOkMove and isSubmit mark that the release
                        // should commit and send the position.
                        item.nowXY.z = -700;

                        item.isOkMove = true;
                        item.isSubmit = true;
                        item.gameObject.transform.localPosition = item.nowXY; //设置位置
                    }
                    Database.Effect effect = data.DEffects.getByName("Moving");
                    if (effect != null)
                    {
                        FPublic.playSound2(effect.Sound);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }


    /// <summary>
    /// Installed as the background click handler by OnPress. It is ignored during add placement so
    /// a pending unit stays selected.
    /// </summary>
    public void loseFocusCallback(System.Object obj)
    {
        try
        {
            if (GLVar.state != STown.State.add)
            {
                loseFocus();
                UIMainBotAnchor.self.hideBottomObj();
                GLVar.selectedUnit = null;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Invoked 0.2 s after every release to show the panel again that OnDrag hides while dragging.
    /// </summary>
    private void panelScreemProc()
    {
        try
        {
            SCfg.self.panelScreemProc.SetActive(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Simulates a tap. Clearing the selection first makes the release select this unit rather than
    /// deselect it, and isClickGuide skips the fight-mode early return.
    /// </summary>
    public void clickUnit(bool isBool)
    {
        try
        {
            isClickGuide = true;
            GLVar.selectedUnit = null;
            OnPress(true);
            OnPress(false);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// NGUI press handler and the centre of placement and selection. The press starts a drag or a
    /// resource collection. The release either collects, commits a moved unit (cells, A* graph,
    /// server, sounds, dials), or toggles selection on a tap. The release also ends a wall line.
    /// Both edges reset the drag accumulators and record isPressedState for OnDrag.
    /// </summary>
    void OnPress(bool isPressed)
    {
        try
        {
            if (!isPressed)
            {
                Invoke("panelScreemProc", 0.2f);
            }

            // A release after dragging to a spot that is not clickable only plays the
            // illegal-position sound; the next check then returns.
            if (!isClick)
            {
                if (isOkMove && !isPressed)
                {
                    Database.Effect effect = data.DEffects.getByName("Illegal Position");
                    if (effect != null)
                    {
                        FPublic.playSound2(effect.Sound);
                    }
                }
            }

            // Nothing happens for units that are not clickable, units whose id is 0, or units
            // still regenerating.
            if (!isClick || id == 0 || regen)
            {
                return;
            }

            if (!UIPGuide.self.isOnClick(gameObject))
            {
                return;
            }

            // Presses are ignored while a unit is pending placement; the add panel's buttons
            // handle that state.
            if (GLVar.state == STown.State.add)
            {
                return;
            }

            if (isPressed)
            {
                // A press on a building with a collectable panel (any type except Null and
                // StorageFill) collects at once and skips dragging. chargeResources makes the
                // matching release just deselect.
                if (panelCharge != null && panelCharge.stateType != Panel_Charge.Type.Null)
                {
                    //加入按下收集倍操作
                    if (panelCharge.stateType != Panel_Charge.Type.StorageFill)
                    {
                        SBuilding se = (SBuilding)this;
                        chargeResources = true;
                        se.chargeResources();
                        return;
                    }
                    
                }
                isDragFunction = false;
                isDragFight = true;
                // orgZ is only captured while the placement is valid, so an invalid drop restores
                // the last valid z.
                if (isPutDownState)
                {
                    orgZ = nowXY.z;
                }
               
            }
            else
            {
                if (panelCharge != null)
                {
                    if (chargeResources == true)
                    {
                        loseFocus();
                        chargeResources = false;
                        GLVar.selectedUnit = null;
                        UIMainBotAnchor.self.hideBottomObj();
                        return;
                    }
                }

                if (tiled != null)
                {
                    // In line mode a valid line that was not moved needs no commit, so the release
                    // is ignored.
                    if (GLVar.state == STown.State.selectLine && STown.getPlaceWallLine(STown.self.selectWalls) && !isOkMove)
                    {
                        return;
                    }
                    // Validity is tested again at the release position, whatever the last drag
                    // step reported.
                    isPutDownState = STown.getPlace(poor(nowXY, initXY), tiled._num);

                    if (isPutDownState)
                    {
                        //擺住了
                        if (GLVar.state == STown.State.selectLine)
                        {
                            foreach (SMapUnit item in STown.self.selectWalls)
                            {
                                item.nowXY.z = item.orgZ;
                                item.tiled.gameObject.SetActive(false);
                                item.tiled.color = Utl.newColor(0f, 255f, 0f);
                                if (GLVar.currMode == GLVar.Mode.load || GLVar.currMode == GLVar.Mode.visit)
                                {
                                    if (item.shadowSprite != null)
                                    {
                                        if (item.ruinsSprite == null || item.ruinsSprite.gameObject.activeSelf == false)
                                        {
                                            item.shadowSprite.gameObject.SetActive(true);
                                        }
                                    }
                                    if (item.turfSprite != null)
                                    {
                                        item.turfSprite.gameObject.SetActive(true);
                                    }
                                }
                                item.gameObject.transform.localPosition = item.nowXY;
                                item.setDepth();
                            }
                        }
                        else
                        {
                            nowXY.z = orgZ;

                            tiled.gameObject.SetActive(false);
                            tiled.color = Utl.newColor(0f, 255f, 0f);
                            if (GLVar.currMode == GLVar.Mode.load || GLVar.currMode == GLVar.Mode.visit)
                            {
                                if (shadowSprite != null)
                                {
                                    if (ruinsSprite == null || ruinsSprite.gameObject.activeSelf == false)
                                    {
                                        shadowSprite.gameObject.SetActive(true);
                                    }
                                }
                                if (turfSprite != null)
                                {
                                    turfSprite.gameObject.SetActive(true);
                                }
                            }
                            gameObject.transform.localPosition = nowXY;
                            setDepth();
                        }

                        // isOkMove means at least one grid step happened, so the move must be
                        // committed.
                        if (isOkMove)
                        {
                            // Walls reset their connectors to empty before claiming cells and to
                            // init afterwards, so the connectors match the wall's new place. A
                            // moved line rescans the whole A* graph instead of updating two small
                            // areas.
                            if (this is Wall)
                            {
                                if (GLVar.state == STown.State.selectLine)
                                {
                                    foreach (SMapUnit wall in STown.self.selectWalls)
                                    {
                                        if (!STown.self.isRotate)
                                        {
                                            wall.wallScript.init(wall, WallScript.Type.empty);
                                        }
                                        wall.mapXY = STown.addLattice(wall.poor(wall.nowXY, wall.initXY), wall.tiled._num, wall); //建造格子
                                    }
                                    AstarPath.active.Scan();
                                }
                                else
                                {
                                    wallScript.init(this, WallScript.Type.empty);
                                    mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this); //建造格子
                                    doAstarScan(orgXY2);
                                    orgXY2 = transform.position;
                                    doAstarScan(orgXY2);
                                }
                            }
                            else
                            {
                                mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this); //建造格子
                                doAstarScan(orgXY2);
                                orgXY2 = transform.position;
                                doAstarScan(orgXY2);
                            }

                            if (this is Wall)
                            {
                                if (GLVar.state == STown.State.selectLine)
                                {
                                    foreach (SMapUnit wall in STown.self.selectWalls)
                                    {
                                        wall.wallScript.init(wall, WallScript.Type.init);
                                        wall.orgXY = wall.nowXY;
                                    }
                                }
                                else
                                {
                                    wallScript.init(this, WallScript.Type.init);
                                    orgXY = nowXY; //初始化
                                }
                            }
                            else
                            {
                                orgXY = nowXY; //初始化
                            }

                            // isSubmit comes from OnDrag; in line state SubmitCoordinate sends
                            // every selected wall in one batch.
                            if (isSubmit)
                            {
                                SubmitCoordinate(true); //提交坐标到服务器
                            }

                            // The placing sound comes from the building or trap data; decorations
                            // and obstacles get no placing effect name here.
                            string placingEffect = string.Empty;
                            if (this is SBuilding)
                            {
                                SBuilding sbd = (SBuilding)this;
                                placingEffect = sbd.stBuilding.building().PlacingEffect;
                            }
                            else if (this is STrap)
                            {
                                STrap st = (STrap)this;
                                placingEffect = st.stTrap.trap().PlacingEffect;
                            }
                            Database.Effect effect = data.DEffects.getByName(placingEffect);
                            if (effect != null)
                            {
                                FPublic.playSound2(effect.Sound);
                            }

                            // Moving the town hall makes every building's direction be recomputed,
                            // and the defence dials are re-aimed at its position. bo is true when
                            // the building's cooldown is 0.
                            if (this is STown_Hall)
                            {
                                STown.initBuildingDirection();//初始化所有建筑物方向
                            }

                            if (this is SMortar)
                            {
                                SMortar mortar = (SMortar)this;
                                bool bo = (mortar.stBuilding.cooldown == 0);
                                mortar.palyDial(bo, GLVar.town_Hall.transform.localPosition, false);
                            }

                            if (this is SCannon)
                            {
                                SCannon cannon = (SCannon)this;
                                bool bo = (cannon.stBuilding.cooldown == 0);
                                cannon.palyDial(bo, GLVar.town_Hall.transform.localPosition, false);
                            }

                            if (this is SArcher_Tower)
                            {
                                SArcher_Tower sat = (SArcher_Tower)this;
                                sat.palyDial(GLVar.town_Hall.transform.localPosition);
                            }

                            if (this is SWizard_Tower)
                            {
                                SWizard_Tower swt = (SWizard_Tower)this;
                                swt.palyDial(GLVar.town_Hall.transform.localPosition);
                            }

                            if (this is SBow)
                            {
                                SBow bow = (SBow)this;
                                bool bo = (bow.stBuilding.cooldown == 0);
                                bow.palyDial(bo, GLVar.town_Hall.transform.localPosition, false);
                            }
                            if (this is SBuilding)
                            {
                                SBuilding building = (SBuilding)this;
                                // The info bar is not refreshed while a wall line is being moved.
                                if (GLVar.state != STown.State.selectLine)
                                {
                                    UIMainBotAnchor.self.preShowBotView(building); //刷新下面信息层 移动的时候不刷新
                                }
                            }
                            else if (this is SDeco)
                            {
                                SDeco deco = (SDeco)this;
                                UIMainBotAnchor.self.preShowBotView(deco); //刷新下面信息层
                            }
                            else if (this is SObstacle && !(this is STombStone))
                            {
                                SObstacle soadd = (SObstacle)this;
                                UIMainBotAnchor.self.preShowBotView(soadd); //刷新下面信息层
                            }
                            else if (this is STrap)
                            {
                                STrap st = (STrap)this;
                                UIMainBotAnchor.self.preShowBotView(st);
                            }
                            STown.self.showEdge(); // 显示外框
                        }
                    }
                    else
                    {
                        if (isOkMove)
                        {
                            Database.Effect effect = data.DEffects.getByName("Illegal Position");
                            if (effect != null)
                            {
                                FPublic.playSound2(effect.Sound);
                            }
                        }
                        //不能摆放
                    }
                }
                // Outside load and visit modes (and unless called from clickUnit), a fight-mode
                // release only reports a tap on the building to the battle and returns. Other
                // modes go on to selection.
                if (!isClickGuide)
                {
                    if (GLVar.currMode == GLVar.Mode.load || GLVar.currMode == GLVar.Mode.visit)
                    {
                    }
                    else if (GLVar.currMode == GLVar.Mode.fight)
                    {
                        if (isDragFight)
                        {
                            battle.OnClickBuilding(this);
                        }
                        return;
                    }
                }
                SCfg.self.background.onClickCallback = new CallbackWithParam(loseFocusCallback);
                // A plain tap with no movement. Tapping the unit that is already selected, or
                // tapping in line mode, deselects; otherwise the unit becomes selected with its
                // bounce, arrow, labels and range overlays.
                if (isClick && !isOkMove && !isDragFunction)
                {
                    loseFocus();//失去所有选择权
                    if (GLVar.selectedUnit == this || GLVar.state == STown.State.selectLine)
                    {
                        GLVar.selectedUnit = null;
                        UIMainBotAnchor.self.hideBottomObj(); //隐藏信息层
                        return; //关闭自己
                    }
                    twScale.Reset();
                    twScale.Play(true);
                    if (isDrag && arrow != null)
                    {
                        arrow.init();
                        arrow.gameObject.SetActive(true);
                    }
                    if (lvlLabel != null && this is SBuilding)
                    {
                        // The level label is shown only for buildings other than the worker
                        // building, and only from level 1 up.
                        if (!(this is SWorker_Building) && lvl > 0)
                        {
                            lvlLabel.gameObject.SetActive(true);
                        }
                    }
                    if (nameLabel != null)
                    {
                        nameLabel.gameObject.SetActive(true);
                    }
                    if (rangePanel != null)
                    {
                        NGUITools.SetActive(rangePanel.gameObject, true);//显示格子
                    }
                    if (minRangePanel != null)
                    {
                        NGUITools.SetActive(minRangePanel.gameObject, true);//显示格子
                    }
                    GLVar.selectedUnit = this; //设为选择物件

                    if (panelCharge != null)
                    {
                        if (panelCharge.stateType == Panel_Charge.Type.StorageFill && GLVar.currMode == GLVar.Mode.load)
                        {
                            string txt = data.DTexts.getStrByTid("TID_STORAGE_Full");
                            SCfg.self.hudtxt.Add(txt, Color.red, 1f);
                        }
                    }

                    // The wall's collider is doubled to 70 by 88 while selected; loseFocus shrinks
                    // it back to 35 by 44.
                    if (this is Wall)
                    {
                        BoxCollider box = gameObject.GetComponent<BoxCollider>();
                        if (box != null)
                        {
                            box.size = new Vector3(70, 88, 0);
                        }
                    }
                    string pickUpEffect = string.Empty;
                    if (this is SBuilding)
                    {
                        SBuilding sbd = (SBuilding)this;
                        pickUpEffect = sbd.stBuilding.building().PickUpEffect;
                        UIMainBotAnchor.self.preShowBotView(sbd); //刷新下面信息层
                    }
                    else if (this is SDeco)
                    {
                        SDeco deco = (SDeco)this;
                        UIMainBotAnchor.self.preShowBotView(deco); //刷新下面信息层
                    }
                    else if (this is SObstacle && !(this is STombStone))
                    {
                        SObstacle soadd = (SObstacle)this;
                        pickUpEffect = soadd.stObstacle.obstacle().PickUpEffect;
                        UIMainBotAnchor.self.preShowBotView(soadd); //刷新下面信息层
                    }
                    else if (this is STrap)
                    {
                        STrap st = (STrap)this;
                        pickUpEffect = st.stTrap.trap().PickUpEffect;
                        UIMainBotAnchor.self.preShowBotView(st); //刷新下面信息层
                    }

                    // A pickup sound from the data when an effect is found, otherwise the default
                    // effect.
                    Database.Effect effect01 = data.DEffects.getByName(pickUpEffect);
                    if (effect01 != null)
                    {
                        FPublic.playSound2(effect01.Sound);
                    }
                    else
                    {
                        FPublic.playSound2(GLVar.defaultEffect);
                    }

                    // Tapping a tombstone loots it at once.
                    if (this is STombStone)
                    {
                        SObstacle sob = (SObstacle)this;
                        sob.lootObstacle(0);
                    }
                }

                // Gesture flags are cleared after every release that reaches here, so the next
                // press starts fresh.
                isSubmit = false;
                isOkMove = false;
                isDragFunction = false;
                isDragFight = true;
                isClickGuide = false;
                // If any wall in the line is clickable (its spot was valid), the line selection
                // ends and the town goes back to load state.
                if (GLVar.state == STown.State.selectLine)
                {
                    bool isAdds = false;
                    foreach (SMapUnit item in STown.self.selectWalls)
                    {
                        if (item.isClick)
                        {
                            isAdds = true;
                            item.isSubmit = false;
                            item.isOkMove = false;
                            if (item.tiled != null)
                            {
                                item.tiled.color = Utl.newColor(255f, 255f, 255f);
                                NGUITools.SetActive(item.tiled.gameObject, false);
                            }
                            if (item.arrow != null)
                            {
                                item.arrow.initWall();
                            }
                        }

                    }
                    if (isAdds)
                    {
                        GLVar.state = STown.State.load;
                        STown.self.selectWalls.Clear();
                        STown.self.isRotate = false;
                        GLVar.selectedUnit = null;
                    }

                }


            }
            // The step accumulators and parity toggles restart on every press and release, so
            // leftover movement never carries into the next drag.
            sun_x = 0;      //拖动归0
            sun_y = 0;
            is_x = true;
            is_y = true;
            isPressedState = isPressed;
        }
        catch (Exception e)
        {
            // Errors here are also passed to TaklingData.self.OnError before being logged.
            TaklingData.self.OnError(e.ToString());
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Updates only the A* graph nodes inside a 150-unit cube centred on pos. This is lighter than
    /// the full Scan used when a wall line moves.
    /// </summary>
    private void doAstarScan(UnityEngine.Vector3 pos)
    {
        try
        {
            AstarPath.active.UpdateGraphs(new Bounds(pos, new Vector3(150, 150, 150)));
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// Confirms a pending placement. The state is set to load before OnPress(false), since OnPress
    /// returns early in add state. The release path runs first, then the unit is selected, the
    /// guide advances, and the cells are claimed with orgXY fixed at the drop point.
    /// </summary>
    public void putDown()
    {
        try
        {
            UIPGuide.self.returnArrow(true);
            if (STown.self.panelAdd != null)
            {
                NGUITools.SetActive(STown.self.panelAdd.gameObject, false);//隐藏按键
                STown.self.panelAdd.transform.parent = STown.self.transform;
            }
            
            isOkMove = false;
            isDragFunction = false;
            isSubmit = false;
            GLVar.state = STown.State.load;
			if(UIPGuide.self.isGuide())
			{
				UIPGuide.self.clickBut = this.gameObject;
			}

            OnPress(false);
            GLVar.selectedUnit = this; //设为选择物件

            if (UIPGuide.self.isGuide())
            {
                // With newbie at 4 the guide moves to its next click; otherwise it submits and
                // taps this unit through clickUnit.
                if (StorageStruct.my.newbie == 4)
                {
                    UIPGuide.self.nextClick(); //大本营
                }
                else
                {
                    UIPGuide.self.submitNowGuide();
                    clickUnit(true);
                }
            }

            if (this is Wall)
            {
                wallScript.init(this, WallScript.Type.empty);
            }
            mapXY = STown.addLattice(poor(nowXY, initXY), tiled._num, this); //建造格子

            if (this is Wall)
            {
                wallScript.init(this, WallScript.Type.init);
            }
            orgXY = nowXY; //初始化
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// In add state, records the grid coordinates of the current offset and writes them to the
    /// local record without a server call (SubmitCoordinate(false)). It then registers a new
    /// building, trap or decoration with UIDataUtil. It does not leave add state; putDown does
    /// that.
    /// </summary>
    public void addUnit()
    {
        try
        {
            if (GLVar.state == STown.State.add)
            {
                UnityEngine.Vector2 vv = poor(nowXY, initXY);
                mapXY = STown.getByMapXy(vv.x, vv.y);

                SubmitCoordinate(false);
                if (this is SBuilding)
                {
                    SBuilding sbd = (SBuilding)this;
                    UIDataUtil.addNewSFUnit(this);
                }
                if (this is STrap)
                {
                    STrap st = (STrap)this;
                    UIDataUtil.addNewSFUnit(this);
                }
                if (this is SDeco)
                {
                    SDeco sd = (SDeco)this;
                    UIDataUtil.addNewSFUnit(this);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Cancels a pending placement. It returns to load state, hides the add panel, and returns the
    /// unit to the pool for its type. A unit matching none of these types is only deactivated.
    /// </summary>
    public void delUnit()
    {
        try
        {
            if (GLVar.state == STown.State.add)
            {
                GLVar.state = STown.State.load;
                if (STown.self.panelAdd != null)
                {
                    NGUITools.SetActive(STown.self.panelAdd.gameObject, false);//隐藏按键
                    STown.self.panelAdd.transform.parent = STown.self.transform;
                }

                if (this is Wall)
                {
                    SCfg.self.wallPool.returnObject(this as Wall);
                }
                else if (this is SAir_Defense)
                {
                    SCfg.self.airDefensePool.returnObject(this as SAir_Defense);
                }
                else if (this is SAlliance_Castle)
                {
                    SCfg.self.allianceCastlePool.returnObject(this as SAlliance_Castle);
                }
                else if (this is SArcher_Tower)
                {
                    SCfg.self.archerTowerPool.returnObject(this as SArcher_Tower);
                }
                else if (this is SBarrack)
                {
                    SCfg.self.barrackPool.returnObject(this as SBarrack);
                }
                else if (this is SBow)
                {
                    SCfg.self.bowPool.returnObject(this as SBow);
                }
                else if (this is SCannon)
                {
                    SCfg.self.cannonPool.returnObject(this as SCannon);
                }
                else if (this is CommunicationsMast)
                {
                    SCfg.self.communicationsMastPool.returnObject(this as CommunicationsMast);
                }
                else if (this is SElixir_Pump)
                {
                    SCfg.self.elixirPumpPool.returnObject(this as SElixir_Pump);
                }
                else if (this is SElixir_Storage)
                {
                    SCfg.self.elixirStoragePool.returnObject(this as SElixir_Storage);
                }
                else if (this is GoblinHut)
                {
                    SCfg.self.goblinHutPool.returnObject(this as GoblinHut);
                }
                else if (this is SGold_Mine)
                {
                    SCfg.self.goldMinePool.returnObject(this as SGold_Mine);
                }
                else if (this is SGold_Storage)
                {
                    SCfg.self.goldStoragePool.returnObject(this as SGold_Storage);
                }
                else if (this is SLaboratory)
                {
                    SCfg.self.laboratoryPool.returnObject(this as SLaboratory);
                }
                else if (this is SMortar)
                {
                    SCfg.self.mortarPool.returnObject(this as SMortar);
                }
                else if (this is SSpell_Forge)
                {
                    SCfg.self.spellForgePool.returnObject(this as SSpell_Forge);
                }
                else if (this is STesla_Tower)
                {
                    SCfg.self.teslaTowerPool.returnObject(this as STesla_Tower);
                }
                else if (this is STown_Hall)
                {
                    SCfg.self.townHallPool.returnObject(this as STown_Hall);
                }
                else if (this is STroop_Housing)
                {
                    SCfg.self.troopHousingPool.returnObject(this as STroop_Housing);
                }
                else if (this is SWizard_Tower)
                {
                    SCfg.self.wizardTowerPool.returnObject(this as SWizard_Tower);
                }
                else if (this is SWorker_Building)
                {
                    SCfg.self.workerBuildingPool.returnObject(this as SWorker_Building);
                }
                NGUITools.SetActive(gameObject, false);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Acts on GLVar.selectedUnit rather than on this unit, except for this wall's collider. It
    /// hides the selected unit's overlays. After an invalid drop or in line mode it moves every
    /// affected unit back to orgXY and reclaims free cells. Line mode then ends, returning the town
    /// to load state.
    /// </summary>
    public void loseFocus()
    {
        try
        {
            // A selected unit of another type makes this cast throw, and the method ends in the
            // catch.
            SMapUnit su = (SMapUnit)GLVar.selectedUnit;
            if (su == null)
            {
                return;
            }
            if (su.nameLabel != null)
            {
                su.nameLabel.gameObject.SetActive(false);
            }
            if (su.rangePanel != null)
            {
                NGUITools.SetActive(su.rangePanel.gameObject, false);//隐藏格子
            }
            if (su.minRangePanel != null)
            {
                NGUITools.SetActive(su.minRangePanel.gameObject, false);//隐藏格子
            }
            if (su.lvlLabel != null)
            {
                su.lvlLabel.gameObject.SetActive(false);
            }
            if (su.arrow != null)
            {
                su.arrow.gameObject.SetActive(false);//隐藏图片标志
            }
            if (this is Wall)
            {
                BoxCollider box = gameObject.GetComponent<BoxCollider>();
                if (box != null)
                {
                    box.size = new Vector3(35, 44, 0);
                }
            }
            // Units reverted here are marked valid and clickable again, and lose their pending
            // move.
            if (!su.isPutDownState || GLVar.state == STown.State.selectLine)//不符合放下条件就自动摆回原来位置
            {
                ArrayList tItems = new ArrayList();
                bool adds = false;
                if (GLVar.state == STown.State.selectLine)
                {
                    tItems = STown.self.selectWalls;
                    adds = true;
                }
                else
                {
                    tItems.Add(su);
                }
                foreach (SMapUnit item in tItems)
                {
                    if (item.shadowSprite != null)// 图片需要居上
                    {
                        if (item.ruinsSprite == null || item.ruinsSprite.gameObject.activeSelf == false)
                        {
                            item.shadowSprite.gameObject.SetActive(true);
                        }
                    }
                    if (item.turfSprite != null)
                    {
                        item.turfSprite.gameObject.SetActive(true);
                    }

                    item.tiled.gameObject.SetActive(false);
                    item.isPutDownState = true;
                    item.isClick = true;
                    item.isOkMove = false;
                    // In line mode only the first item with a pending submit sends positions,
                    // since SubmitCoordinate in line state already covers every selected wall.
                    if (item.isSubmit && adds)
                    {
                        SubmitCoordinate(true);
                        adds = false;
                    }
                    item.isSubmit = false;
                    item.orgXY.z = item.orgZ;
                    item.transform.localPosition = item.orgXY;
                    item.nowXY = item.orgXY;
                    item.setDepth();

                    // Cells are reclaimed only if they are still free, so a reverted unit never
                    // overlaps something placed there meanwhile.
                    if (STown.getPlace(item.poor(item.orgXY, item.initXY), item.tiled._num))
                    {
                        item.mapXY = STown.addLattice(item.poor(item.orgXY, item.initXY), item.tiled._num, item); //建造格子
                        if (item is Wall)
                        {
                            item.wallScript.init(item, WallScript.Type.init);
                        }
                    }
                }
            }
            if (GLVar.state == STown.State.selectLine)
            {
                GLVar.state = STown.State.load;
                foreach (SMapUnit item in STown.self.selectWalls)
                {
                    if (item.tiled != null)
                    {
                        item.tiled.color = Utl.newColor(255f, 255f, 255f);
                        NGUITools.SetActive(item.tiled.gameObject, false);
                    }
                    if (item.arrow != null)
                    {
                        item.arrow.initWall();
                    }
                }
                STown.self.selectWalls.Clear();
                // A rotated line changed obstacles across the grid, so the whole A* graph is
                // scanned.
                if (STown.self.isRotate)
                {
                    AstarPath.active.Scan();
                }
                STown.self.isRotate = false;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }


    //-------------------------------------
    public void setDepth()
    {
        try
        {
            // Called after every committed, loaded or reverted position change so the unit, its
            // shadow, turf, ruins and obstacle sprite all follow the new place.
            SDepthManager.setDepth(gameObject);
            if (shadowSprite != null)
            {
                shadowSprite.setDepth();
            }
            if (turfSprite != null)
            {
                turfSprite.setDepth();
            }
            if (ruinsSprite != null)
            {
                ruinsSprite.setDepth();
            }
            if (Obstacle != null)
            {
                SDepthManager.setObstacleDepth(Obstacle);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    //---------------------------

    public UnityEngine.Vector3 poor(UnityEngine.Vector3 now, UnityEngine.Vector3 init)
    {
        try
        {
            // Offset of a position from the unit's rounded origin; STown's grid functions work on
            // this offset, not on raw positions.
            now -= init;
        }
        catch (Exception)
        {
            return UnityEngine.Vector3.zero;
        }
        return now;
    }

    /// <summary>
    /// Time of the last shot in file-time ticks (100 ns each); _doSearchTargert uses it to wait out
    /// AttackSpeed.
    /// </summary>
    long nowTime = 0;
    /// <summary>
    /// Fires one shot at target. Bullet type, speed and start offset depend on the subtype; the
    /// defaults are an arrow, speed 5 and (0, 10). A cannon returns its bullet at once and resolves
    /// the hit 0.3 s later while its muzzle movie plays; others fly a pooled bullet to the target's
    /// role. After AttackSpeed ms (1500 gives 1.5 s), continueAttack runs.
    /// </summary>
    public void _doAttack()
    {
        try
        {
            nowTime = System.DateTime.Now.ToFileTime();
            FBullet bullet = SCfg.self.bulletPool.borrowObject();
            FBullet.Type bulletType = FBullet.Type.arrow;
            float speed = 5;
            UnityEngine.Vector2 startPoint = new UnityEngine.Vector2(0f, 10f);
            if (this is SMortar)
            {
                speed = 1;
                // Mortars below level 4 fire stone; level 4 and up fire stoneAdvanced.
                if (lvl < 4)
                {
                    bulletType = FBullet.Type.stone;
                }
                else
                {
                    bulletType = FBullet.Type.stoneAdvanced;
                }
                startPoint = new UnityEngine.Vector2(0f, 40f);
            }
            else if (this is SArcher_Tower)
            {
                speed = 4;
                startPoint = new UnityEngine.Vector2(0f, 45f);
            }
            else if (this is SBow)
            {
                speed = 3;
                SBow sb = (SBow)this;
                startPoint = sb.getAttackPoint();
                bulletType = FBullet.Type.wizard_projectile;
            }
            else if (this is STesla_Tower)
            {
                speed = 4;
                startPoint = new UnityEngine.Vector2(0f, 85f);
                bulletType = FBullet.Type.ightning;
            }
            else if (this is SWizard_Tower)
            {
                speed = 4;
                startPoint = new UnityEngine.Vector2(0f, 85f);
                bulletType = FBullet.Type.WizardBlast;
            }
            else if (this is SCannon)
            {
                speed = 4;
                SCannon sc = (SCannon)this;
                startPoint = sc.getAttackPoint();
                sc.movie.gameObject.transform.localPosition = startPoint;
                NGUITools.SetActive(sc.movie.gameObject, true);
                sc.movie.movieClip.gotoAndPlay(1);
                bulletType = FBullet.Type.CannonballSmall;
            }
            else if (this is SAir_Defense)
            {
                bulletType = FBullet.Type.Firework;
            }
            if (this is SCannon)
            {
                SCfg.self.bulletPool.returnObject(bullet);
                NGUITools.SetActive(bullet.gameObject, false);
                Invoke("onfinishFire", 0.3f);
            }
            else
            {
                SFCharacter role = (SFCharacter)target;
                UnityEngine.Vector3 targetPoint = role.role.transform.localPosition;
                bullet.fire(bulletType, this, target, 0, false, new CallbackWithParam(onfinishFire), startPoint, targetPoint, speed);
            }

            SBuilding building = (SBuilding)this;
            Database.Building bt = building.stBuilding.building();
            int AttackSpeed = bt.AttackSpeed;

            // With AttackSpeed 0 or less no follow-up is scheduled, so attacking stops after this
            // shot.
            if (AttackSpeed > 0)
            {
                Invoke("continueAttack", AttackSpeed / 1000f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Parameterless form for Invoke, which cannot pass arguments; null means there is no bullet to
    /// return.
    /// </summary>
    private void onfinishFire()
    {
        onfinishFire(null);
    }

    /// <summary>
    /// Returns the bullet to its pool, then applies the hit unless this unit is dead or the mode is
    /// load. A bullet aimed at an earlier target is ignored once the target has changed. With a
    /// damage radius every unit in the scan takes damage; otherwise only the target does. A unit
    /// whose name equals PreferredTarget takes Damage times PreferredTargetDamageMod, so 20 with
    /// mod 2 gives 40.
    /// </summary>
    private void onfinishFire(System.Object obj)
    {
        try
        {
            FBullet fbl = null;
            if (obj != null)
            {
                fbl = (FBullet)obj;
                SCfg.self.bulletPool.returnObject(fbl);
                NGUITools.SetActive(fbl.gameObject, false);
            }
            if (isDead || GLVar.currMode == GLVar.Mode.load)
            {
                return;
            }
            SBuilding sbd = (SBuilding)this;
            Database.Building bt = sbd.stBuilding.building();
            string PreferredTarget = bt.PreferredTarget;
            int PreferredTargetDamageMod = bt.PreferredTargetDamageMod;
            Database.Effect effect = data.DEffects.getByName(bt.HitEffect);
            if (effect != null)
            {
                FPublic.playSound2(effect.Sound);
            }
            if (this is SMortar)
            {
                SScreenShakes.play(null);
            }
            if (target != null && !target.isDead)
            {
                if (fbl != null && fbl.toUnit != target)
                {
                    return;
                }
                SFCharacter sfCharacter = (SFCharacter)target;
                if (fbl != null)
                {
                    EffectHit.play(this, sfCharacter.role.transform.position, fbl.type);
                }
                else if (this is SCannon)
                {
                    EffectHit.play(this, sfCharacter.role.transform.position, FBullet.Type.CannonballSmall);
                }
                int DamageRadius = bt.DamageRadius;
                int Damage = bt.Damage;
                if (DamageRadius > 0)
                {
                    //getUnitsInScan on the target
                    ArrayList items = FPublic.getUnitsInScan2(target, this, DamageRadius / GLVar.ratioOfDis);
                    foreach (SFUnit item in items)
                    {
                        int itemDamage = Damage;
                        if (PreferredTarget != string.Empty && item is SFCharacter)
                        {
                            SFCharacter sfc = (SFCharacter)item;
                            string name = sfc.mAttr.data.Name;
                            if (PreferredTarget == name)
                            {
                                itemDamage *= PreferredTargetDamageMod;
                            }
                        }
                        item.onHurt(itemDamage, false);
                    }
                }
                else
                {
                    if (PreferredTarget != string.Empty && target is SFCharacter)
                    {
                        SFCharacter sfc = (SFCharacter)target;
                        string name = sfc.mAttr.data.Name;
                        if (PreferredTarget == name)
                        {
                            Damage *= PreferredTargetDamageMod;
                        }
                    }
                    target.onHurt(Damage, false);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Runs after each cooldown. It stops in load mode or when this unit is dead, and resets a
    /// cannon's muzzle movie. A target still alive and in range gets the subtype attack animation
    /// again. Otherwise the enemy lock is cleared and a new search starts.
    /// </summary>
    private void continueAttack()
    {

        try
        {
            if (GLVar.currMode == GLVar.Mode.load || isDead)
            {
                return;
            }
            if (this is SCannon)
            {
                SCannon sc = (SCannon)this;
                sc.movie.movieClip.gotoAndStop(1);
                NGUITools.SetActive(sc.movie.gameObject, false);
            }
            if (target != null && !target.isDead && getTargetRange(target, true, true))
            {
                if (this is SMortar)
                {
                    SMortar sm = (SMortar)this;
                    sm.palyAttack(target.transform.localPosition);
                }
                else if (this is SCannon)
                {
                    SCannon sc = (SCannon)this;
                    sc.palyAttack(target.transform.localPosition);
                }
                else if (this is SArcher_Tower)
                {
                    SArcher_Tower sat = (SArcher_Tower)this;
                    sat.palyAttack(target.transform.localPosition);
                }
                else if (this is SBow)
                {
                    SBow sb = (SBow)this;
                    sb.palyAttack(target.transform.localPosition);
                }
                else if (this is SWizard_Tower)
                {
                    SWizard_Tower sat = (SWizard_Tower)this;
                    sat.palyAttack(target.transform.localPosition);
                }
                else if (this is STesla_Tower)
                {
                    STesla_Tower sts = (STesla_Tower)this;
                    sts.palyAttack();
                }
                else
                {
                    doAttack();
                }
            }
            else
            {
                isHaveEnemy = false;
                doSearchTargert();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    //判断在不在范围内
    public bool getTargetRange(SFUnit unit, bool release, bool locking)
    {
        try
        {
            //true绝对在范围不在范围是false
            bool isOk = false;
            if (unit != null && !unit.isDead)
            {
                UnityEngine.Vector3 unitP = unit.transform.localPosition;
                UnityEngine.Vector3 selfP = this.transform.localPosition;

                int dis = (int)UnityEngine.Vector2.Distance(unitP, selfP);
                if (this is SBuilding)
                {
                    SBuilding sbd = (SBuilding)this;
                    Database.Building buildingData = sbd.stBuilding.building();

                    float maxTmp = buildingData.AttackRange / GLVar.ratioOfDis;
                    float minTmp = buildingData.MinAttackRange / GLVar.ratioOfDis;
                    // For example, AttackRange 300 with ratioOfDis 3 gives 100, so a unit 100 away
                    // is in range and one 101 away is not.
                    isOk = dis >= minTmp && dis <= maxTmp;
                }
                if (this is STrap)
                {
                    STrap st = (STrap)this;
                    Database.Trap trapData = st.stTrap.trap();

                    isOk = dis < trapData.TriggerRadius / GLVar.ratioOfDis;
                }
            }

            if (release && !isOk)
            {
                unit.onRelieve();
            }
            if (locking && isOk)
            {
                unit.onBeTarget(this);
            }
            return isOk;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Set while a target is locked; it blocks new searches until continueAttack clears it.
    /// </summary>
    bool isHaveEnemy = false;
    /// <summary>
    /// Finds and engages a target. Buildings skip this when already engaged, when they deal no
    /// damage (except the alliance castle), or while under construction. Buildings are also
    /// rate-limited by AttackSpeed from nowTime. A still-valid target goes straight to
    /// continueAttack. Otherwise the nearest unit is locked and attacked when in range, and the
    /// search retries every 0.1 s while it is not. Traps follow the same lock-and-trigger rule
    /// without the rate limit.
    /// </summary>
    public void _doSearchTargert()
    {
        try
        {
            if (this is SBuilding)
            {
                SBuilding sBuilding = (SBuilding)this;
                Database.Building buildValues = sBuilding.stBuilding.building();
                if (isHaveEnemy || ((buildValues.Damage <= 0) && !(this is SAlliance_Castle)) || sBuilding.stBuilding.cooldown > 0)
                {
                    return;
                }
                // AttackSpeed is in ms and ticks are 100 ns, so ms × 10000 gives ticks. With
                // AttackSpeed 1000 and 0.4 s since the last shot, 6,000,000 ticks remain and the
                // search resumes after 0.6 s.
                if (nowTime != 0)
                {
                    long ltime = System.DateTime.Now.ToFileTime();
                    long sec = ltime - nowTime;
                    sec = (buildValues.AttackSpeed * 10000) - sec;
                    if (sec > 0)
                    {
                        Invoke("doSearchTargert", sec / 10000000f);
                        return;
                    }
                }
                else
                {
                    // The very first search only stamps the time and waits one full AttackSpeed
                    // period.
                    nowTime = System.DateTime.Now.ToFileTime();
                    Invoke("doSearchTargert", buildValues.AttackSpeed / 1000.0f);
                    return;
                }
                if (target == null || target.isDead || !getTargetRange(target, true, false))
                {
                    SFUnit unit = FPublic.getNearestUnit2(this, true);
                    if (unit != null)
                    {
                        if (this is SBuilding)
                        {
                            isHaveEnemy = getTargetRange(unit, false, true);
                            if (isHaveEnemy)
                            {
                                target = unit;
                                if (this is SMortar)
                                {
                                    SMortar sm = (SMortar)this;
                                    sm.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SCannon)
                                {
                                    SCannon sc = (SCannon)this;
                                    sc.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SArcher_Tower)
                                {
                                    SArcher_Tower sat = (SArcher_Tower)this;
                                    sat.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SWizard_Tower)
                                {
                                    SWizard_Tower sat = (SWizard_Tower)this;
                                    sat.palyAttack(target.transform.localPosition);
                                }
                                else if (this is STesla_Tower)
                                {
                                    STesla_Tower sts = (STesla_Tower)this;
                                    sts.palyAttack();
                                }
                                else if (this is SBow)
                                {
                                    SBow sb = (SBow)this;
                                    sb.palyAttack(target.transform.localPosition);
                                }
                                else if (this is SAlliance_Castle)
                                {
                                    SAlliance_Castle sac = (SAlliance_Castle)this;
                                    sac.palyAttack();
                                }
                                else
                                {
                                    doAttack();
                                }
                            }
                            else
                            {
                                Invoke("doSearchTargert", 0.1f);
                            }
                        }
                    }
                    else
                    {
                        // When no unit qualifies for the first lookup but getNearestUnit2(this,
                        // false) still finds one, the search keeps polling every 0.1 s.
                        if (FPublic.getNearestUnit2(this, false) != null)
                        {

                            Invoke("doSearchTargert", 0.1f);
                        }
                    }
                }
                else
                {
                    continueAttack();
                }

            }

            if (this is STrap)
            {
                STrap st = (STrap)this;
                Database.Trap trapValues = st.stTrap.trap();
                if (isHaveEnemy || trapValues.Damage <= 0)
                {
                    return;
                }


                if (target == null || target.isDead || !getTargetRange(target, true, false))
                {
                    SFUnit unit = FPublic.getNearestUnit2(this, true);
                    if (unit != null)
                    {

                        isHaveEnemy = getTargetRange(unit, false, true);
                        if (isHaveEnemy)
                        {
                            target = unit;
                            if (this is SEjector)
                            {
                                SEjector se = (SEjector)this;
                                se.palyAttack();
                            }

                            if (this is Mine)
                            {
                                Mine mA = (Mine)this;
                                mA.palyAttack();
                            }
                            if (this is Superbomb)
                            {
                                Superbomb sA = (Superbomb)this;
                                sA.palyAttack();
                            }
                        }
                        else
                        {
                            Invoke("doSearchTargert", 0.1f);
                        }
                    }
                }
            }



        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// Runs once per life: isDead stops a second call from playing the death visuals or notifying
    /// the battle twice.
    /// </summary>
    public void _onDead()
    {
        try
        {
            if (isDead)
            {
                return;
            }
            isDead = true;
            IamDead();
            battle.someOneDead(this);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Non-wall buildings play a pooled explosion and show ruins with their destroy sound. Every
    /// unit then hides its main panel, shadow, slider, fence and obstacle and releases its target.
    /// </summary>
    public void IamDead()
    {
        try
        {
            if (!(this is Wall) && this is SBuilding)
            {
                explosionMovieClip = SCfg.self.explosion2Pool.borrowObject();
                NGUITools.SetActive(explosionMovieClip.gameObject, true);
                // An ENTER_FRAME listener is used to detect when the explosion ends, since the
                // clip is only played here and returned to its pool later.
                explosionMovieClip.movieClip.addEventListener(CEvent.ENTER_FRAME, enterFarme);
                explosionMovieClip.transform.parent = STown.self.transform;
                explosionMovieClip.transform.position = this.transform.position;
                explosionMovieClip.gameObject.transform.localScale = UnityEngine.Vector3.one;
                explosionMovieClip.gameObject.transform.localEulerAngles = UnityEngine.Vector3.zero;
                explosionMovieClip.movieClip.gotoAndPlay(1);

                SBuilding sbd = (SBuilding)this;
                string destroyEffect = sbd.stBuilding.building().DestroyEffect;
                Database.Effect effect = data.DEffects.getByName(destroyEffect);
                if (ruinsSprite != null)
                {
                    NGUITools.SetActive(ruinsSprite.gameObject, true);
                }
                if (effect != null)
                {
                    FPublic.playSound2(effect.Sound);
                }
            }
            
            if (mainPanel != null)
            {
                NGUITools.SetActive(mainPanel.gameObject, false);
            }
            if (shadowSprite != null)
            {
                NGUITools.SetActive(shadowSprite.gameObject, false);
            }
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, false);
            }

            Transform tf = this.transform.Find("Fence_const");
            if (tf != null)
            {
                NGUITools.SetActive(tf.gameObject, false);
            }
            if (Obstacle != null)
            {
                NGUITools.SetActive(Obstacle, false);
            }


            if (target != null && !target.isDead)
            {
                target.onRelieve();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// A non-looping clip finishes on its last frame. A looping clip is marked at its last frame
    /// and finishes when it wraps back to frame 1.
    /// </summary>
    private void enterFarme(CEvent e)
    {
        if (explosionMovieClip.movieClip.currentFrame == explosionMovieClip.movieClip.totalFrames)
        {
            if (explosionMovieClip.movieClip.looping) {
                isLastFrame = true;
            }
            else {
                finishGridAnCallback();
            }
        }
        if (explosionMovieClip.movieClip.currentFrame == 1 && isLastFrame){
            isLastFrame = false;
            finishGridAnCallback();
        }

    }
    private void finishGridAnCallback()
    {
        try
        {
            if (explosionMovieClip != null)
            {
                // The listener is removed before the clip goes back to the pool, so a reused
                // explosion never calls back into this unit. The ruins are hidden 5 s later.
                explosionMovieClip.movieClip.removeEventListener(CEvent.ENTER_FRAME, enterFarme);
                NGUITools.SetActive(explosionMovieClip.gameObject, false);
                SCfg.self.explosion2Pool.returnObject(explosionMovieClip);
                Invoke("hideRuins", 5f);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    public void hideRuins()
    {
        if (ruinsSprite != null)
        {
            NGUITools.SetActive(ruinsSprite.gameObject, false);
        }
        if (shadowSprite != null)
        {
            NGUITools.SetActive(shadowSprite.gameObject, false);
        }
    }

    public void _onHurt(int hurt)
    {
    }
    public void _onNear()
    {
    }
    public void _onSight()
    {
    }
    public void _onTick()
    {
    }
    public void _onBeTarget(SFUnit unit)
    {
        isOnAttacking = true;
    }
    /// <summary>
    /// The life bar is hidden 5 s after the last release; setLifeBar cancels that pending hide when
    /// damage is shown again.
    /// </summary>
    public void _onRelieve()
    {
        try
        {
            isOnAttacking = false;
            Invoke("hiedSilder", 5f);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    public void hiedSilder()
    {
        try
        {
            if (slider != null)
            {
                NGUITools.SetActive(slider.gameObject, false);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Shows damage on the slider. It adds a colour component wired to the Foreground sprite the
    /// first time, and re-enables it after regenBuilding has disabled it.
    /// </summary>
    public void setLifeBar(float v)
    {
        try
        {
            CancelInvoke("hiedSilder");
            if (slider != null)
            {
                UISliderColors uis = slider.gameObject.GetComponent<UISliderColors>();
                UISprite foreground = slider.transform.Find("Foreground").GetComponent<UISprite>();
                if (uis == null)
                {
                    uis = slider.gameObject.AddComponent<UISliderColors>();
                    if (foreground != null)
                    {
                        uis.sprite = foreground;
                    }
                }
                else
                {
                    uis.sprite = foreground;
                    uis.enabled = true;
                }

                slider.sliderValue = v;

            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
    /// <summary>
    /// Progress display: sets the value and forces the foreground green without the colour
    /// component. A null slider throws and is only logged.
    /// </summary>
    public void _setSchedule(float v)
    {
        try
        {
            slider.sliderValue = v;
            slider.foreground.GetComponent<UISprite>().color = Color.green;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }


    /// <summary>
    /// Writes mapXY, truncated to int, into the unit's stored record, and sends it to the server
    /// when _isSubmit is true. A building in line state sends every selected wall in one
    /// moveBuildings batch and updates each one's record.
    /// </summary>
    public void SubmitCoordinate(bool _isSubmit)
    {
        try
        {
            if (this is SBuilding)
            {
                SBuilding tmp = (SBuilding)this;
                if (tmp != null)
                {
                    if (GLVar.state == STown.State.selectLine)
                    {
                        CocService.MoveItems wallItems = new CocService.MoveItems();
                        wallItems.items = new ArrayList();
                        foreach (SMapUnit item in STown.self.selectWalls)
                        {
                            CocService.MoveItem rollItem = new CocService.MoveItem();
                            tmp = (SBuilding)item;
                            rollItem.client = tmp.stBuilding.id;
                            rollItem.x = (int)tmp.mapXY.x;
                            rollItem.y = (int)tmp.mapXY.y;
                            wallItems.items.Add(rollItem);
                            // Each wall's record takes its own mapXY, so every wall in the batch
                            // must have claimed its cells before this call.
                            tmp.stBuilding.x = (int)tmp.mapXY.x;
                            tmp.stBuilding.y = (int)tmp.mapXY.y;
                        }

                        if (_isSubmit)
                        {
                            Net.Client().moveBuildings(wallItems);
                        }

                    }
                    else
                    {
                        if (_isSubmit)
                        {
                            Net.Client().moveBuilding(tmp.stBuilding.id, (int)mapXY.x, (int)mapXY.y);
                        }
                        //更新自己
                        tmp.stBuilding.x = (int)mapXY.x;
                        tmp.stBuilding.y = (int)mapXY.y;
                    }
                }
            }
            else if (this is SDeco)
            {
                SDeco tmp = (SDeco)this;
                if (tmp != null)
                {
                    if (_isSubmit)
                    {
                        Net.Client().moveDeco(tmp.stDeco.id, (int)mapXY.x, (int)mapXY.y);
                    }
                    //更新自己
                    tmp.stDeco.x = (int)mapXY.x;
                    tmp.stDeco.y = (int)mapXY.y;
                }
            }
            else if (this is STrap)
            {
                STrap tmp = (STrap)this;
                if (tmp != null)
                {
                    if (_isSubmit)
                    {
                        Net.Client().moveTrap(tmp.stTrap.id, (int)mapXY.x, (int)mapXY.y);
                    }
                    //更新自己
                    tmp.stTrap.x = (int)mapXY.x;
                    tmp.stTrap.y = (int)mapXY.y;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }
}
