/*
 * Builds and tears down the village map. It lays out NGUI panels, instantiates buildings, walls,
 * obstacles, decorations and traps from the stored records of stUser, and keeps a shared 40 by 40
 * grid of occupied cells in GLVar.lattices. A load starts with init, which wipes the previous
 * village with clean and then, after a short Invoke delay, runs initMap; initMap places the town
 * hall in a pass of its own before every other building. The placement helpers convert between
 * world positions and isometric grid cells, test and mark occupancy, and drive wall-line selection
 * and rotation. The static lists and counters here are shared game-wide, and clean resets most of
 * them.
 */
using UnityEngine;
using CocService;
using System.Collections;
using Database;
using data;
using Toolkit;
using Pathfinding;
/// <summary>
/// One scene component is reachable through self. Most helpers are static and act on shared GLVar
/// state; those that read stUser or the panels work only after init and initMap have run.
/// </summary>
public class STown : MonoBehaviour
{

    /// <summary>
    /// Set in the constructor, so static helpers such as getSFWorker, putDown, putDownTombStone and
    /// clean can reach the instance, its panels and panelAdd. If more than one STown is
    /// constructed, the last one wins.
    /// </summary>
    public static STown self;
    /// <summary>
    /// Static, unlike the other panels. clean destroys it and sets it to null, so initMap rebuilds
    /// it, together with its obstacle, decoration and trap child panels, on every load. Destroying
    /// it therefore removes all obstacles, decorations and traps at once.
    /// </summary>
    private static UIPanel mapPanel;
    /// <summary>
    /// Parent of every non-wall building. It is created once and kept across loads, because pooled
    /// buildings are returned to their pools rather than destroyed with it.
    /// </summary>
    private UIPanel buildingsPanel;
    /// <summary>
    /// Child of mapPanel, so it is recreated together with mapPanel on each load; initObstacles and
    /// addObstacle parent obstacles here.
    /// </summary>
    private UIPanel obstaciesPanel;
    /// <summary>
    /// Child of mapPanel; initDecos and addDeco parent decorations here.
    /// </summary>
    private UIPanel decosPanel;
    /// <summary>
    /// Child of mapPanel; initTraps and addTrap parent traps here.
    /// </summary>
    private UIPanel trapsPanel;
    private UIPanel wallPanel;//城墙在此panel实例化
    /// <summary>
    /// Static and hidden until putDown hits an edge cell and showEdge flashes it; hideEdge hides it
    /// again when the fade ends.
    /// </summary>
    public static UIPanel edgesPanel;//战场边缘线
    /// <summary>
    /// Troop figures standing around troop housings. initTroopHousings2 stores indices into this
    /// list in each housing's countIDs, so entries are hidden rather than removed during a load.
    /// Only clean empties the list.
    /// </summary>
    static public ArrayList characters = new ArrayList();//本尊出兵在此容器保存
    /// <summary>
    /// Every SBuilding placed by initBuilds, addBuild and addAllianceCastle, walls included. clean
    /// walks this list by runtime type name to hand each object back to its pool.
    /// </summary>
    static public ArrayList buildings = new ArrayList();//也用来放Wall
    /// <summary>
    /// Number of placed non-wall buildings, leaving out an alliance castle whose record has lvl 0.
    /// It is only ever incremented by one, and clean resets it to 0.
    /// </summary>
    static public float buildingCount = 0;
    /// <summary>
    /// Overwritten with buildingCount after each increment in initBuilds, so the two hold the same
    /// total once loading ends; clean resets both.
    /// </summary>
    static public float nowBuildingCount = 0;//破坏城堡算的总城墙数(需要去掉联盟城堡的面的值)
    /// <summary>
    /// The village being shown. init sets it before initMap reads its buildings, obstacles, decos,
    /// traps and characters. getCup compares its points with those of StorageStruct.my, so it can
    /// be someone other than the local player.
    /// </summary>
    public static StUser stUser;
    /// <summary>
    /// clean sets this back to false at the start of every load.
    /// </summary>
    static public bool stownDead = false;//是否战斗完成
    /// <summary>
    /// One-shot request flag. Update applies the current music setting on the next frame and then
    /// clears the flag.
    /// </summary>
    static public bool music = false;
    public PanelAddScript panelAdd;//建筑菜单
    /// <summary>
    /// Edge markers that clean deactivates, zeroes (num = 0) and returns to edgePool before
    /// emptying this list.
    /// </summary>
    public static ArrayList edges = new ArrayList();//把所有放下的边框脚本保存
    /// <summary>
    /// Lazy cache of obstacle definitions whose Renascence is 1. generateObstacle fills it on first
    /// use, and nothing here clears it.
    /// </summary>
    public static ArrayList obstacleList = new ArrayList();//可摧毁的障碍物集合
    /// <summary>
    /// Set to true by rotateSelectTheLineWall after any turn; it is never reset in this class.
    /// </summary>
    public bool isRotate = false;//是否旋转过城墙
    /// <summary>
    /// Axis of the currently selected wall run: "X", "Y", or "NO" for a lone wall.
    /// selectTheLineWall sets it, and rotateSelectTheLineWall swaps X and Y after each turn.
    /// </summary>
    public string direction = string.Empty;
    /// <summary>
    /// The straight, gap-free run of walls collected by selectTheLineWall, with the clicked wall
    /// first. rotateSelectTheLineWall moves exactly these units.
    /// </summary>
    public ArrayList selectWalls = new ArrayList();

    /// <summary>
    /// Unity creates the component, so self is assigned at construction and is available before any
    /// other method runs.
    /// </summary>
    public STown()
    {
        self = this;
    }
    
    /// <summary>
    /// Placement context handed to initBuilding and the other init calls. load is used for restored
    /// records and also for new obstacles from addObstacle, and add is used for buildings,
    /// decorations and traps the player has just created. selectLine is written to GLVar.state by
    /// selectTheLineWall, and rotation runs only in that state.
    /// </summary>
    public enum State
    {
        load, add, selectLine
    }
    public enum CupType
    {
        Victory, Failure
    }
    /// <summary>
    /// Scan order used by getIdleCoordinate when it looks for a free spot for a generated obstacle.
    /// </summary>
    public enum Direction
    {
        Top, Bottom, Left, Right
    }

    /// <summary>
    /// Polls the music flag every frame. The camera's AudioSource is looked up only when a request
    /// is pending, so an idle frame costs one bool check.
    /// </summary>
    void Update()
    {
        if (music)
        {
            AudioSource musicHandle = SCfg.self.mainCamera.GetComponent<AudioSource>();
            if (musicHandle != null)
            {
                // The stored setting of StorageStruct.my decides between pausing and resuming the
                // camera's audio.
                if (!StorageStruct.my.music)
                {
                    musicHandle.Pause();
                }
                else 
                {
                    musicHandle.Play();
                }
            }
            // Cleared even when the camera has no AudioSource, so a request made then is dropped
            // rather than retried.
            music = false;
        }
    }

    /// <summary>
    /// Callback passed to init, run at the end of initMap.
    /// </summary>
    private CallbackNoneParam initCallback;
    /// <summary>
    /// Blocks a second init while a load is pending. It is cleared at the end of initMap, in the
    /// branch that runs the callback.
    /// </summary>
    private bool isLoad = false;

    /// <summary>
    /// Starts a village load for user. In fight mode it first computes the trophy stakes, then
    /// wipes the previous village with clean and defers initMap by 0.1 s. Calls made while a load
    /// is pending return immediately.
    /// </summary>
    public void init(StUser user ,CallbackNoneParam callback)
    {
        if (isLoad) 
        {
            return;
        }
        isLoad = true;
        initCallback = callback;
        stUser = user;
        // getCup runs here because it reads stUser.points, which was assigned just above.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            getCup();
        }
        clean();
        // Invoke finds the method by its name string, so renaming initMap would stop loading
        // without a compile error. The delay also lets the Destroy calls made in clean take
        // effect, since Unity destroys objects at the end of a frame.
        Invoke("initMap", 0.1f);
    }

    /// <summary>
    /// Rebuilds the village from stUser in a fixed order: panels, town hall, other buildings,
    /// alliance castle, camera, production buildings, resources, troops, turret facing, obstacles,
    /// decorations and traps. It then sets up the builder queue, rescans pathfinding, regrows
    /// obstacles, starts the background music and finally runs the callback from init.
    /// </summary>
    public void initMap()
    {
        // The wall, edges and buildings panels persist across loads, so each is built only the
        // first time. mapPanel is destroyed by clean and is remade on every call.
        if (wallPanel == null)
        {
            GameObject uiPanelGo = new GameObject();
            uiPanelGo.name = "wall";
            wallPanel = uiPanelGo.AddComponent<UIPanel>();
            cloneRes(uiPanelGo, gameObject.transform);
        }
        if (edgesPanel == null)
        {
            GameObject uiPanelGo = new GameObject();
            uiPanelGo.name = "edges";
            edgesPanel = uiPanelGo.AddComponent<UIPanel>();
            // Reparented with cloneRes so the new panel keeps its default local transform under
            // STown; its local z is then set to 509.
            cloneRes(uiPanelGo, transform);
            Vector3 localPositionP = uiPanelGo.transform.localPosition;
            localPositionP.z = 509;
            edgesPanel.transform.localPosition = localPositionP;
            // The alpha tween starts disabled and the panel starts hidden. showEdge replays the
            // fade from 1 to 0.1, and hideEdge hides the panel when the fade finishes.
            TweenAlpha tweenA = edgesPanel.gameObject.AddComponent<TweenAlpha>();
            tweenA.from = 1f;
            tweenA.to = 0.1f;
            tweenA.delay = 0.1f;
            tweenA.enabled = false;
            tweenA.method = UITweener.Method.EaseInOut;
            NGUITools.SetActive(edgesPanel.gameObject, false);
        }
        if (buildingsPanel == null)
        {
            GameObject uiPanelGo = new GameObject();
            uiPanelGo.name = "buildings";
            buildingsPanel = uiPanelGo.AddComponent<UIPanel>();

            cloneRes(uiPanelGo, gameObject.transform);
        }
        if (mapPanel == null)
        {
            GameObject uiPanelGo = new GameObject();
            uiPanelGo.name = "mapPanel";
            mapPanel = uiPanelGo.AddComponent<UIPanel>();

            cloneRes(uiPanelGo, gameObject.transform);

            GameObject go = new GameObject();
            go.name = "obstacies";
            obstaciesPanel = go.AddComponent<UIPanel>();

            cloneRes(go, mapPanel.transform);

            GameObject go2 = new GameObject();
            go2.name = "decos";
            decosPanel = go2.AddComponent<UIPanel>();

            cloneRes(go2, mapPanel.transform);

            GameObject go3 = new GameObject();
            go3.name = "traps";
            trapsPanel = go3.AddComponent<UIPanel>();

            cloneRes(go3, mapPanel.transform);
        }
        Wall.init();
        // Collects only the first Town_Hall record, so the town hall is instantiated in a pass of
        // its own before any other building. The second pass runs with mainHome false and skips
        // Town_Hall, which keeps it from being created twice.
        ArrayList aal = new ArrayList();
        foreach (StBuilding st in stUser.buildings)
        {
            if (st != null)
            {
                string buildingName = st.building().Name;
                if (buildingName == "Town_Hall")
                {
                    aal.Add(st);
                    break;
                }
            }
        }
        initBuilds(aal, true);
        initBuilds(stUser.buildings, false);
        // Everything from here on reads GLVar lists and the town hall, which clean emptied. These
        // steps therefore run only after both building passes have initialised the buildings.
        addAllianceCastle();
        setmainCamera(mapPanel.transform);
        startBarrackFactorys();
        startSpellForgeFactorys();
        startLaboratoryFactorys();
        allocationResources();//初始化金币圣水方法
        initTroopHousings2();
        initBuildingDirection();
        initObstacles(stUser.obstacles);
        initDecos(stUser.decos);
        initTraps(stUser.traps);
        //建造中信息
        stUser.setLoadCurBuilder(GLVar.useQueue, true);
        SCfg.self.panelScreemProc.SetActive(true);
        // Rescans the A* pathfinding graph once every unit is placed, so paths follow the new
        // layout.
        AstarPath.active.Scan();

        // Obstacle regrowth runs only when currMode is 0. The time since stUser.obsTime is divided
        // by 1000 and then by the NumberValue of global 7, and the cast truncates the result. For
        // example, a difference of 250,000 with NumberValue 100 gives 2.5, so 2 attempts are made.
        if (GLVar.currMode == 0)
        {
            //随机生成障碍物
            Database.Global globalObsNum = DGlobals.getById(7);
            long generationTime = (int)((DateEx.newDateLong(false) - stUser.obsTime) / 1000f / (globalObsNum.NumberValue * 1f));
            for (int i = 0; i < generationTime; i++)
            {
                Database.Global globalObs = DGlobals.getById(8);
                // Counts obstacles that are not tombstones. Generation continues only while the
                // NumberValue of global 8 is still above this count, and the loop stops at the
                // first attempt where it is not.
                int max = stUser.obstacles.Count - GLVar.tombStones.Count;
                if (globalObs.NumberValue > max)
                {
                    generateObstacle();
                }
                else 
                {
                    break;
                }
            }
            
        }

        //背景音乐
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            Utl.playBackSound("combat_planning_music", true);
        }
        else if (GLVar.currMode == GLVar.Mode.playBack)
        {
            Utl.playBackSound("gob_attack", true);
        }
        else if (UIPGuide.self.isGuide())
        {
            Utl.playBackSound("fem_talk", true);
        }
        else 
        {
            Utl.playBackSound("home_music", true);
        }

        // isLoad is released only here, after the callback has run.
        if (this.initCallback != null)
        {
            initCallback();
            isLoad = false;
        }
    }

    private void GetWorldPos()
    {
    }
    /// <summary>
    /// 克隆方法
    /// </summary>
    public static GameObject cloneRes(GameObject go, Transform transform)
    {
        Vector3 localScale = go.transform.localScale;
        Vector3 eulerAngles = go.transform.localEulerAngles;
        Vector3 localPosition = go.transform.localPosition;
        go.transform.parent = transform;
        go.transform.localEulerAngles = eulerAngles;
        go.transform.localScale = localScale;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// 实例化空闲的村庄
    /// </summary>
    public void initBuilds(ArrayList buildings, bool mainHome)
    {
        foreach (object bs in buildings)
        {
            StBuilding st = (StBuilding)bs;
            if (st != null)
            {
                string buildingName = st.building().Name;
                
                if (buildingName == "Town_Hall") 
                {
                    if (!mainHome) 
                    {
                        continue;
                    }
                }
                GameObject buildingGo = null;
                // Each known name borrows a pooled object and resets its local position. A name
                // missing from this switch leaves buildingGo null, so that record is skipped.
                switch (buildingName)
                {
                    case "Air_Defense":
                        SAir_Defense airDefense =  SCfg.self.airDefensePool.borrowObject();
                        airDefense.initLocalPosition();
                        buildingGo = airDefense.gameObject;
                        break;
                    case "Alliance_Castle":
                        SAlliance_Castle allianceCastle =  SCfg.self.allianceCastlePool.borrowObject();
                        allianceCastle.initLocalPosition();
                        buildingGo = allianceCastle.gameObject;
                        break;
                    case "Archer_Tower":
                        SArcher_Tower archerTower =  SCfg.self.archerTowerPool.borrowObject();
                        archerTower.initLocalPosition();
                        buildingGo = archerTower.gameObject;
                        break;
                    case "Barrack":
                        SBarrack barrack =  SCfg.self.barrackPool.borrowObject();
                        barrack.initLocalPosition();
                        buildingGo = barrack.gameObject;
                        break;
                    case "Bow":
                        SBow bow =  SCfg.self.bowPool.borrowObject();
                        bow.initLocalPosition();
                        buildingGo = bow.gameObject;
                        break;
                    case "Cannon":
                        SCannon cannon =  SCfg.self.cannonPool.borrowObject();
                        cannon.initLocalPosition();
                        buildingGo = cannon.gameObject;
                        break;
                    case "Communications_mast":
                        CommunicationsMast communicationsMast =  SCfg.self.communicationsMastPool.borrowObject();
                        communicationsMast.initLocalPosition();
                        buildingGo = communicationsMast.gameObject;
                        break;
                    case "Elixir_Pump":
                        SElixir_Pump elixirPump =  SCfg.self.elixirPumpPool.borrowObject();
                        elixirPump.initLocalPosition();
                        buildingGo = elixirPump.gameObject;
                        break;
                    case "Elixir_Storage":
                        SElixir_Storage elixirStorage =  SCfg.self.elixirStoragePool.borrowObject();
                        elixirStorage.initLocalPosition();
                        buildingGo = elixirStorage.gameObject;
                        break;
                    case "Goblin_hut":
                        GoblinHut goblinHut = SCfg.self.goblinHutPool.borrowObject();
                        goblinHut.initLocalPosition();
                        buildingGo = goblinHut.gameObject;
                        break;
                    case "Gold_Mine":
                        SGold_Mine goldMine =  SCfg.self.goldMinePool.borrowObject();
                        goldMine.initLocalPosition();
                        buildingGo = goldMine.gameObject;
                        break;
                    case "Gold_Storage":
                        SGold_Storage goldStorage =  SCfg.self.goldStoragePool.borrowObject();
                        goldStorage.initLocalPosition();
                        buildingGo = goldStorage.gameObject;
                        break;
                    case "Laboratory":
                        SLaboratory laboratory =  SCfg.self.laboratoryPool.borrowObject();
                        laboratory.initLocalPosition();
                        buildingGo = laboratory.gameObject;
                        break;
                    case "Mortar":
                        SMortar mortar =  SCfg.self.mortarPool.borrowObject();
                        mortar.initLocalPosition();
                        buildingGo = mortar.gameObject;
                        break;
                    case "Spell_Forge":
                        SSpell_Forge spellForge =  SCfg.self.spellForgePool.borrowObject();
                        spellForge.initLocalPosition();
                        buildingGo = spellForge.gameObject;
                        break;
                    case "Tesla_Tower":
                        STesla_Tower teslaTower =  SCfg.self.teslaTowerPool.borrowObject();
                        teslaTower.initLocalPosition();
                        buildingGo = teslaTower.gameObject;
                        break;
                    case "Town_Hall":
                        STown_Hall townHall =  SCfg.self.townHallPool.borrowObject();
                        townHall.initLocalPosition();
                        buildingGo = townHall.gameObject;
                        break;
                    case "Troop_Housing":
                        STroop_Housing troopHousing =  SCfg.self.troopHousingPool.borrowObject();
                        troopHousing.initLocalPosition();
                        buildingGo = troopHousing.gameObject;
                        break;
                    case "Wizard_Tower":
                        SWizard_Tower wizardTower =  SCfg.self.wizardTowerPool.borrowObject();
                        wizardTower.initLocalPosition();
                        buildingGo = wizardTower.gameObject;
                        break;
                    case "Worker_Building":
                        SWorker_Building workerBuilding =  SCfg.self.workerBuildingPool.borrowObject();
                        workerBuilding.initLocalPosition();
                        buildingGo = workerBuilding.gameObject;
                        break;
                    case "Wall":
                        Wall wall =  SCfg.self.wallPool.borrowObject();
                        wall.initLocalPosition();
                        buildingGo = wall.gameObject;
                        break;
                }
                if (buildingGo != null)
                {
                    SBuilding sb = null;
                    if (buildingName == "Wall")
                    {
                        sb = cloneRes(buildingGo, wallPanel.transform).GetComponent<SBuilding>();
                    }
                    else
                    {
                        sb = cloneRes(buildingGo, buildingsPanel.transform).GetComponent<SBuilding>();
                    }
                    STown.buildings.Add(sb);
                    if (sb != null)
                    {
                        //将当前建筑信息放入SBuilding中
                        sb.initBuilding(STown.State.load, st);
                        // A cooldown above zero marks a building still being built or upgraded. It
                        // counts toward GLVar.useQueue and gets its progress schedule through
                        // buildBuilding1, unless the record is broken, in which case the schedule
                        // is not started.
                        if (st.cooldown > 0)
                        {
                            GLVar.useQueue++;
                            sb.isBuildState = true;
                            if (!st.broken)
                            {
                                //计算升级时间
                                buildBuilding1(sb, st);
                            }
                            sb.defense.buildings.Add(sb);
                        }
                        else
                        {
                            sb.defense.buildings.Add(sb);
                        }
                        // Walls are never counted, and an alliance castle counts only when its
                        // record has lvl above 0. Example: a town hall, two cannons, ten walls and
                        // a castle at lvl 0 give a buildingCount of 3.
                        if (!(sb is Wall))//面积
                        {
                            if (!(sb is SAlliance_Castle))
                            {
                                buildingCount++;
                                nowBuildingCount = buildingCount;
                            }
                            else
                            {
                                if (st.lvl > 0)
                                {
                                    buildingCount++;
                                    nowBuildingCount = buildingCount;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 准备升级
    /// </summary>
    public static void buildBuilding(SBuilding sb, StBuilding st)
    {
        buildBuilding1(sb, st);
        buildBuilding2(sb, st, sb.IsUp);
    }
    /// <summary>
    /// Only refreshes the progress schedule. initBuilds calls it alone when restoring a build in
    /// progress, because it has already set isBuildState itself.
    /// </summary>
    public static void buildBuilding1(SBuilding sb, StBuilding st)
    {
        sb.setSchedule();
    }

    /// <summary>
    /// 生产worker
    /// </summary>
    public static void getSFWorker(Transform trans_form, SFUnit unit2, SFWorker sfw = null)
    {
        //回放不需要实例化worker
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
        {
            return;
        }

        SMapUnit u = (SMapUnit)unit2;
        if (sfw == null)
        {
            GameObject WorkerPrefab = Utl.cloneRes(@"characters/worker");
            sfw = cloneRes(WorkerPrefab, self.gameObject.transform).GetComponent<SFWorker>();
            sfw.transform.position = trans_form.position;
            sfw.init();
        }
        // Links the unit to its worker, overwriting any worker the unit had before.
        u.sfWorker = sfw;//一个建造单位对应一个建造工人
        if (!GLVar.characters.Contains(sfw))
        {
            GLVar.characters.Add(sfw);
        }
        sfw.gotoWork(unit2);
    }
    /// <summary>
    /// 建造建筑
    /// </summary>
    public static void buildBuilding2(SBuilding sb, StBuilding st, bool isUp)
    {
        if (isUp)
        {
            //升级
            sb.updateBuildingState(true);
        }
        else
        {
            sb.addBuildingState(true);
        }
    }

    /// <summary>
    /// 实例化预设障碍物(石头,树)
    /// </summary>
    public void initObstacles(ArrayList obstacles)
    {
        foreach (object os in obstacles)
        {
            StObstacle st = (StObstacle)os;
            if (st != null)
            {
                string obstacleName = st.obstacle().Name;
                GameObject go = null;
                if (obstacleName == "TombStone")
                {
                    // In fight mode a tombstone record makes the whole method return at this
                    // point.
                    if (GLVar.currMode == GLVar.Mode.fight) 
                    {
                        return;
                    }
                    go = SCfg.self.tombstonePool.borrowObject().gameObject;
                }
                else
                {
                    // Utl.cloneRes takes a resource path, so the obstacle's Name must match a
                    // prefab file name under obstacies/Prefab.
                    go = Utl.cloneRes("obstacies/Prefab/" + obstacleName);
                }
                if (go != null)
                {
                    SObstacle so = cloneRes(go, obstaciesPanel.transform).GetComponent<SObstacle>();
                    if (so != null)
                    {
                        //将当前建筑信息放入SBuilding中
                        so.initObstacle(STown.State.load, st);
                        if (st.cooldown > 0)
                        {
                            GLVar.useQueue++;
                            so.isBuildState = true;
                            so.setSchedule();
                        }
                        so.defense.obstacles.Add(so);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 实例化装饰品
    /// </summary>
    public void initDecos(ArrayList decos)
    {
        foreach (object ds in decos)
        {
            StDeco st = (StDeco)ds;
            if (st != null)
            {
                string decoName = st.deco().Name;
                GameObject go = Utl.cloneRes("decos/Prefab/" + decoName);
                if (go != null)
                {
                    SDeco sd = cloneRes(go, decosPanel.transform).GetComponent<SDeco>();
                    if (sd != null)
                    {
                        //将当前建筑信息放入SBuilding中
                        sd.initDeco(STown.State.load, st);
                        sd.defense.decos.Add(sd);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 实例化地雷
    /// </summary>
    public void initTraps(ArrayList traps)
    {
        foreach (object ts in traps)
        {
            StTrap st = (StTrap)ts;
            if (st != null)
            {
                string trapName = st.trap().Name;
                GameObject go = Utl.cloneRes("traps/Prefab/" + trapName);
                if (go != null)
                {
                    STrap mine = cloneRes(go, trapsPanel.transform).GetComponent<STrap>();
                    if (mine != null)
                    {
                        //将当前建筑信息放入SBuilding中
                        mine.initTrap(STown.State.load, st);
                        mine.defense.traps.Add(mine);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places a newly bought building at grid cell v2, with the coordinates truncated to ints,
    /// using a fresh id from StorageStruct.my.newMaxId and State.add. Unlike initBuilds, it neither
    /// adds the building to its defense list nor changes buildingCount or useQueue.
    /// </summary>
    public void addBuild(Database.Building building,Vector2 v2)
    {
        if (building != null)
        {
            GameObject go = null;
            string buildName = building.Name;
            switch (buildName)
            {
                case "Air_Defense":
                    SAir_Defense airDefense =  SCfg.self.airDefensePool.borrowObject();
                    airDefense.initLocalPosition();
                    go = airDefense.gameObject;
                    break;
                case "Alliance_Castle":
                    SAlliance_Castle allianceCastle =  SCfg.self.allianceCastlePool.borrowObject();
                    allianceCastle.initLocalPosition();
                    go = allianceCastle.gameObject;
                    break;
                case "Archer_Tower":
                    SArcher_Tower archerTower =  SCfg.self.archerTowerPool.borrowObject();
                    archerTower.initLocalPosition();
                    go = archerTower.gameObject;
                    break;
                case "Barrack":
                    SBarrack barrack =  SCfg.self.barrackPool.borrowObject();
                    barrack.initLocalPosition();
                    go = barrack.gameObject;
                    break;
                case "Bow":
                    SBow bow =  SCfg.self.bowPool.borrowObject();
                    bow.initLocalPosition();
                    go = bow.gameObject;
                    break;
                case "Cannon":
                    SCannon cannon =  SCfg.self.cannonPool.borrowObject();
                    cannon.initLocalPosition();
                    go = cannon.gameObject;
                    break;
                case "Communications_mast":
                    CommunicationsMast communicationsMast =  SCfg.self.communicationsMastPool.borrowObject();
                    communicationsMast.initLocalPosition();
                    go = communicationsMast.gameObject;
                    break;
                case "Elixir_Pump":
                    SElixir_Pump elixirPump =  SCfg.self.elixirPumpPool.borrowObject();
                    elixirPump.initLocalPosition();
                    go = elixirPump.gameObject;
                    break;
                case "Elixir_Storage":
                    SElixir_Storage elixirStorage =  SCfg.self.elixirStoragePool.borrowObject();
                    elixirStorage.initLocalPosition();
                    go = elixirStorage.gameObject;
                    break;
                case "Goblin_hut":
                    GoblinHut goblinHut =  SCfg.self.goblinHutPool.borrowObject();
                    goblinHut.initLocalPosition();
                    go = goblinHut.gameObject;
                    break;
                case "Gold_Mine":
                    SGold_Mine goldMine =  SCfg.self.goldMinePool.borrowObject();
                    goldMine.initLocalPosition();
                    go = goldMine.gameObject;
                    break;
                case "Gold_Storage":
                    SGold_Storage goldStorage =  SCfg.self.goldStoragePool.borrowObject();
                    goldStorage.initLocalPosition();
                    go = goldStorage.gameObject;
                    break;
                case "Laboratory":
                    SLaboratory laboratory =  SCfg.self.laboratoryPool.borrowObject();
                    laboratory.initLocalPosition();
                    go = laboratory.gameObject;
                    break;
                case "Mortar":
                    SMortar mortar =  SCfg.self.mortarPool.borrowObject();
                    mortar.initLocalPosition();
                    go = mortar.gameObject;
                    break;
                case "Spell_Forge":
                    SSpell_Forge spellForge =  SCfg.self.spellForgePool.borrowObject();
                    spellForge.initLocalPosition();
                    go = spellForge.gameObject;
                    break;
                case "Tesla_Tower":
                    STesla_Tower teslaTower =  SCfg.self.teslaTowerPool.borrowObject();
                    teslaTower.initLocalPosition();
                    go = teslaTower.gameObject;
                    break;
                case "Town_Hall":
                    STown_Hall townHall =  SCfg.self.townHallPool.borrowObject();
                    townHall.initLocalPosition();
                    go = townHall.gameObject;
                    break;
                case "Troop_Housing":
                    STroop_Housing troopHousing =  SCfg.self.troopHousingPool.borrowObject();
                    troopHousing.initLocalPosition();
                    go = troopHousing.gameObject;
                    break;
                case "Wizard_Tower":
                    SWizard_Tower wizardTower =  SCfg.self.wizardTowerPool.borrowObject();
                    wizardTower.initLocalPosition();
                    go = wizardTower.gameObject;
                    break;
                case "Worker_Building":
                    SWorker_Building workerBuilding =  SCfg.self.workerBuildingPool.borrowObject();
                    workerBuilding.initLocalPosition();
                    go = workerBuilding.gameObject;
                    break;
                case "Wall":
                    Wall wall =  SCfg.self.wallPool.borrowObject();
                    wall.initLocalPosition();
                    go = wall.gameObject;
                    break;
            }
            if (go != null)
            {
                SBuilding sb = null;
                if (buildName == "Wall")
                {
                    sb = cloneRes(go, wallPanel.transform).GetComponent<SBuilding>();
                }
                else
                {
                    sb = cloneRes(go, buildingsPanel.transform).GetComponent<SBuilding>();
                }
                buildings.Add(sb);
                if (sb != null)
                {
                    int x = (int)v2.x;
                    int y = (int)v2.y;
                    // The record is owned by StorageStruct.my, not stUser, and takes building.GID
                    // and the truncated cell.
                    StBuilding st = new StBuilding(StorageStruct.my.newMaxId(), building.GID, StorageStruct.my.id, 1, x, y, 0, true);
                    sb.initBuilding(STown.State.add, st);
                }
            }
        }
    }

    /// <summary>
    /// Places an obstacle at cell v2. Tombstones are pooled and only shown on this client. Any
    /// other obstacle is first reported through Net.Client().buildObstacle and appended to
    /// StorageStruct.my.obstacles, then initialised. Both paths use State.load.
    /// </summary>
    public void addObstacle(Database.Obstacle obstacle, Vector2 v2)
    {
        if (obstacle != null)
        {
            string obstacleName = obstacle.Name;
            GameObject go = null;
            if (obstacleName == "TombStone")
            {
                go = SCfg.self.tombstonePool.borrowObject().gameObject;
            }
            else
            {
                go = Utl.cloneRes("obstacies/Prefab/" + obstacleName);
            }

            if (go != null)
            {
                SObstacle so = cloneRes(go, obstaciesPanel.transform).GetComponent<SObstacle>();
                if (so != null)
                {
                    int x = (int)v2.x;
                    int y = (int)v2.y;
                    StObstacle st = new StObstacle(StorageStruct.my.newMaxId(), obstacle.ID, StorageStruct.my.id, x, y);
                    if (so is STombStone)
                    {
                        //将当前建筑信息放入SObstacle中
                        so.initObstacle(STown.State.load, st);
                    }
                    else
                    {
                        Net.Client().buildObstacle(st.id, obstacle.ID, x, y);
                        StorageStruct.my.obstacles.Add(st);
                        //将当前建筑信息放入SObstacle中
                        so.initObstacle(STown.State.load, st);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places a new decoration at the cell under the screen centre. The camera ray hit is written
    /// to emptyObj's world position, and emptyObj's local position is then fed to getByMapXy2,
    /// which floors it to a whole cell.
    /// </summary>
    public void addDeco(Database.Deco deco)
    {
        if (deco != null)
        {
            string decoName = deco.Name;
            GameObject go = Utl.cloneRes("decos/Prefab/" + decoName);
            if (go != null)
            {
                SDeco sd = cloneRes(go, decosPanel.transform).GetComponent<SDeco>();
                SCfg.self.emptyObj.transform.position = getCenterPoint();
                if (sd != null)
                {
                    Vector2 v2 = getByMapXy2(SCfg.self.emptyObj.transform.localPosition.x, SCfg.self.emptyObj.transform.localPosition.y);
                    int x = (int)v2.x;
                    int y = (int)v2.y;

                    StDeco st = new StDeco(StorageStruct.my.newMaxId(), deco.ID, StorageStruct.my.id, x, y, true);
                    //将当前建筑信息放入SBuilding中
                    sd.initDeco(STown.State.add, st);
                }
            }
        }
    }
    /// <summary>
    /// Places a new trap at cell v2, truncated to ints, with a fresh id from
    /// StorageStruct.my.newMaxId and State.add. Like addDeco, it does not add the trap to any
    /// defense list.
    /// </summary>
    public void addTrap(Database.Trap trap, Vector2 v2)
    {
        if (trap != null)
        {
            string trapName = trap.Name;
            GameObject go = Utl.cloneRes("traps/Prefab/" + trapName);
            if (go != null)
            {
                STrap mine = cloneRes(go, trapsPanel.transform).GetComponent<STrap>();
                if (mine != null)
                {
                    int x = (int)v2.x;
                    int y = (int)v2.y;
                    StTrap st = new StTrap(StorageStruct.my.newMaxId(), trap.ID, StorageStruct.my.id, x, y, true);
                    //将当前建筑信息放入SBuilding中
                    mine.initTrap(STown.State.add, st);
                }
            }
        }
    }
    #region 判断
    /// <summary>
    /// 判断建筑放哪里
    /// </summary>
    /// <param name="point">按当前屏幕坐标转换的世界坐标</param>
    public static bool getPlace(Vector3 point, int size)
    {
        Vector2 v2 = STown.getByMapXy(point.x, point.y);//得到地图坐标系下的值
        #region 判断是否超出mapPanel
        if (v2.x < 0 || v2.y < 0 || v2.x > (40 - size) || v2.y > (40 - size))
        {
            return false;
        }
        #endregion
        #region
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int px = (int)(v2.x + i);
                int py = (int)(v2.y + j);
                SMapUnit lattice = GLVar.lattices[px, py];
                if (lattice != null)
                {
                    return false;
                }
            }
        }
        #endregion
        return true;
    }

    /// <summary>
    /// 判断城墙折线下的点是否在地图内,是不是建筑物
    /// </summary>
    public static bool getPlaceWallLine(ArrayList walls)
    {
        Vector3 point = Vector3.zero;
        int size = 0;
        foreach (SMapUnit unit in walls)
        {
            point = unit.poor(unit.nowXY, unit.InitXY);
            size = unit.tiled._num;
            Vector2 v2 = STown.getByMapXy(point.x, point.y);//得到地图坐标系下的值
            #region 判断是否超出mapPanel
            if (v2.x < 0 || v2.y < 0 || v2.x > (40 - size) || v2.y > (40 - size))
            {
                return false;
            }
            #endregion
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    int px = (int)(v2.x + i);
                    int py = (int)(v2.y + j);
                    SMapUnit lattice = GLVar.lattices[px, py];
                    if (lattice != null)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// 判断建筑区域是否能放下
    /// </summary>
    public static bool getPlace2(Vector2 v2, int size)
    {
        #region 判断是否超出mapPanel
        if (v2.x < 0 || v2.y < 0 || v2.x > (40 - size) || v2.y > (40 - size))
        {
            return false;
        }
        #endregion
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int px = (int)(v2.x + i);
                int py = (int)(v2.y + j);
                SMapUnit lattice = GLVar.lattices[px, py];
                if (lattice != null)
                {
                    return false;
                }
            }
        }
        return true;
    }
    /// <summary>
    /// 将放下的不规则表面添加到数组中统一管理存储
    /// </summary>
    public static Vector2 addLattice(Vector3 point, float size, SMapUnit mapUnit)
    {
        Vector2 v2 = getByMapXy(point.x, point.y);
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int px = (int)(v2.x + i);
                int py = (int)(v2.y + j);
                GLVar.lattices[px, py] = mapUnit;
            }
        }
        mapUnit.mapXY = v2;
        if (mapUnit is SBuilding)
        {
            if (mapUnit is STombStone)
            {
            }
            else
            {
                Panel_Edge.add(mapUnit);
            }
        }

        return v2;
    }

    /// <summary>
    /// 清空当前占用的区域
    /// </summary>
    public static void emptyLattice(Vector3 point, float size, SMapUnit mapUnit)
    {
        Vector2 v2 = getByMapXy(point.x, point.y);
        for (int i = 0; i < size; i++)
        {
            for (int j = 0; j < size; j++)
            {
                int px = (int)(v2.x + i);
                int py = (int)(v2.y + j);
                GLVar.lattices[px, py] = null;
            }
        }
        if (mapUnit is SBuilding)
        {
            if (mapUnit is STombStone)
            {
            }
            else 
            {
                Panel_Edge.empty(v2, (int)size);
            }
        }
    }

    /// <summary>
    /// 通过x,y值转换成一个世界坐标的偏移量
    /// </summary>
    public static Vector3 getByXy(float x, float y)
    {
        Vector3 vector3 = Vector3.zero;
        vector3.x = -y * 27 + 27 * x;
        vector3.y = -(y * 21 + x * 21);
        return vector3;
    }
    /// <summary>
    /// 当前点击的世界坐标转换为地图坐标
    /// </summary>
    public static Vector2 getByMapXy(float x, float y)
    {
        Vector2 vector2 = new Vector2(0, 0);
        vector2.x = (x / 27 - y / 21) / 2;
        vector2.y = -(x / 27 + y / 21) / 2;
        return vector2;
    }
    /// <summary>
    /// 当前点击的世界坐标转换为地图坐标
    /// </summary>
    public static Vector2 getByMapXy2(float x, float y)
    {
        y = y - 777;

        Vector2 vector2 = new Vector2(0, 0);
        vector2.x = (x / 27 - y / 21) / 2;
        vector2.x = Mathf.Floor(vector2.x);
        vector2.y = Mathf.Floor(-(x / 27 + y / 21) / 2);
        vector2.y = Mathf.Floor(vector2.y);
        return vector2;
    }
    /// <summary>
    /// 放置位置检测,检测当前点是否在边缘预设区域呢
    /// </summary>
    public static bool putDown(float x, float y)
    {
        Vector2 vector2 = getByMapXy2(x, y);
        if (vector2.x < 0 || vector2.y < 0 || vector2.x > 39 || vector2.y > 39)
        {
            return true;
        }
        int xC = (int)vector2.x;
        int yC = (int)vector2.y;
        EdgeObj edgeObj = GLVar.edges[xC, yC];
        if (edgeObj == null)
        {
            return true;
        }
        self.showEdge();
        return false;
    }

    /// <summary>
    /// 放置墓碑
    /// </summary>
    public static void putDownTombStone(float x, float y)
    {
        //pve不能放墓碑
        if (stUser.isPVE)
        {
            return;
        }
        Vector2 vector2 = getByMapXy2(x, y);
        if (vector2.x < 0 || vector2.y < 0 || vector2.x > 39 || vector2.y > 39)
        {
            return;
        }
        int xD = (int)vector2.x;
        int yD = (int)vector2.y;
        SMapUnit mapUnit = GLVar.lattices[xD, yD];
        if (mapUnit == null)
        {
            // FData.addDead records the chosen cell before the tombstone is placed, so the record
            // and the tombstone share the same coordinates.
            FData.addDead(xD, yD);
            Database.Obstacle tombStone = DObstacles.getByName("TombStone");
            self.addObstacle(tombStone, new Vector2(xD, yD));
        }
        else 
        {
            xD = xD - 1;
            yD = yD - 1;
            int whatsize = 3;
            for (int i = 0; i < whatsize; i++)
            {
                for (int j = 0; j < whatsize; j++)
                {
                    int k = xD + i;
                    int l = yD + j;
                    if ((k < 0 || l < 0 || k > 39 || l > 39))
                    {
                        continue;
                    }
                    mapUnit = GLVar.lattices[k, l];
                    if (mapUnit == null)
                    {
                        FData.addDead(k, l);
                        Database.Obstacle tombStone = DObstacles.getByName("TombStone");
                        self.addObstacle(tombStone, new Vector2(k, l));
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// World point where a ray through the middle of the screen hits, found with the main camera;
    /// addDeco uses it to place decorations.
    /// </summary>
    public static Vector3 getCenterPoint()
    {
        Vector2 v2 = new Vector2(Screen.width / 2f, Screen.height / 2f);
        return Utl.getCameraRayHit(SCfg.self.mainCamera.camera, v2).point;
    }

    /// <summary>
    /// True only when stUser is set and the floored grid cell under the point holds a Wall; points
    /// off the grid give false.
    /// </summary>
    public static bool getByMapXyIsWall(float x, float y, Utl.Direction direction)
    {
        Vector2 vector2 = getByMapXy2(x, y);
        if (vector2.x < 0 || vector2.y < 0 || vector2.x > 39 || vector2.y > 39)
        {
            return false;
        }
        SMapUnit mapUnit = GLVar.lattices[(int)vector2.x, (int)vector2.y];
        if (stUser != null && mapUnit is Wall)
        {
            return true;
        }
        return false;
    }

    #endregion

    /// <summary>
    /// 清空当前游戏所有组件
    /// </summary>
    public static void clean()
    {
        stownDead = false;
        GLVar.lattices = new SMapUnit[40,40];
        GLVar.edges = new EdgeObj[40,40];
        // Hides the build menu and moves it back under STown, so it no longer sits under any
        // object that is destroyed below.
        if (self.panelAdd != null)
        {
            NGUITools.SetActive(self.panelAdd.gameObject, false);
            self.panelAdd.transform.parent = self.transform;
        }
        if (mapPanel != null)
        {
            Destroy(mapPanel.gameObject);
            mapPanel = null;
        }
        GLVar.useQueue = 0;
        SCfg.self.battle.clean();//初始化寻路
        GLVar.darkElixirStorages.Clear();
        GLVar.elixirStorages.Clear();
        GLVar.goldStorages.Clear();
        GLVar.troopHousings.Clear();
        GLVar.mortars.Clear();
        GLVar.cannons.Clear();
        GLVar.archer_Towers.Clear();
        GLVar.bows.Clear();
        GLVar.wizard_Towers.Clear();
        GLVar.goldMines.Clear();//金矿
        GLVar.elixirPumps.Clear();//圣水收集器
        GLVar.workers.Clear();//建造工人
        GLVar.barracks.Clear();//兵营
        GLVar.tombStones.Clear();
        GLVar.buildUnits.Clear();//借用建造工人的建筑
        GLVar.allianceCastle = null;
        GLVar.selectedUnit = null;//初始化琐定的单位
        // The guide is reinitialised only when currMode is 0.
        if (GLVar.currMode == 0)
        {
            UIPGuide.self.init();//对向导进行初始化
        }
        SCfg.self.tombstonePool.Clear();
        UIPGuide.self.returnArrow(false);
        // Figures are handed back to CharacterPool and hidden; the list itself is cleared at the
        // end, once the workers are done.
        foreach (SFCharacter sf in characters)
        {
            CharacterPool.returnObj(sf);
            NGUITools.SetActive(sf.gameObject, false);
        }
        if (GLVar.selectedUnit is Wall)
        {
            SCfg.self.wallPool.returnObject((Wall)GLVar.selectedUnit);
            NGUITools.SetActive(GLVar.selectedUnit.gameObject, false);
            GLVar.selectedUnit = null;
        }
        foreach (EdgeObj go in edges)
        {
            NGUITools.SetActive(go.gameObject, false);
            go.num = 0;
            SCfg.self.edgePool.returnObject(go);
        }
        edges.Clear();
        // Dispatch uses the string from GetType().ToString(), which is the full type name, so
        // these cases match only while the classes stay outside any namespace. Each case cancels
        // the building's pending Invoke timers by method name before pooling it, so no timer fires
        // on a pooled object. The strings must match the method names exactly, or CancelInvoke
        // cancels nothing.
        foreach (object bs in buildings)
        {
            string buildingName = bs.GetType().ToString();
            switch (buildingName)
            {
                case "SAir_Defense":
                    SAir_Defense sair = (SAir_Defense)bs;
                    sair.CancelInvoke("hideRuins");

                    sair.CancelInvoke("doSearchTargert");
                    sair.CancelInvoke("setSchedule");
                    sair.CancelInvoke("hiedSilder");
                    SCfg.self.airDefensePool.returnObject(sair);
                    NGUITools.SetActive(sair.gameObject, false);
                    break;
                case "SAlliance_Castle":
                    SAlliance_Castle sallian = (SAlliance_Castle)bs;
                    sallian.CancelInvoke("hideRuins");

                    sallian.CancelInvoke("doSearchTargert");
                    sallian.CancelInvoke("setSchedule");
                    sallian.CancelInvoke("hiedSilder");
                    SCfg.self.allianceCastlePool.returnObject(sallian);
                    NGUITools.SetActive(sallian.gameObject, false);
                    break;
                case "SArcher_Tower":
                    SArcher_Tower sarch = (SArcher_Tower)bs;
                    sarch.CancelInvoke("hideRuins");

                    sarch.CancelInvoke("doSearchTargert");
                    sarch.CancelInvoke("setSchedule");
                    sarch.CancelInvoke("hiedSilder");
                    SCfg.self.archerTowerPool.returnObject(sarch);
                    NGUITools.SetActive(sarch.gameObject, false);
                    break;
                case "SBarrack":
                    SBarrack sbarr = (SBarrack)bs;
                    // Barracks also stop their troop training timers before being pooled.
                    sbarr.cancelTrainingCharateInvoke();
                    sbarr.CancelInvoke("hideRuins");

                    sbarr.CancelInvoke("doSearchTargert");
                    sbarr.CancelInvoke("setSchedule");
                    sbarr.CancelInvoke("hiedSilder");
                    SCfg.self.barrackPool.returnObject(sbarr);
                    NGUITools.SetActive(sbarr.gameObject, false);
                    break;
                case "SBow":
                    SBow sbow = (SBow)bs;
                    sbow.CancelInvoke("hideRuins");

                    sbow.CancelInvoke("doSearchTargert");
                    sbow.CancelInvoke("setSchedule");
                    sbow.CancelInvoke("hiedSilder");
                    SCfg.self.bowPool.returnObject(sbow);
                    NGUITools.SetActive(sbow.gameObject, false);
                    break;
                case "SCannon":
                    SCannon scann = (SCannon)bs;
                    scann.CancelInvoke("hideRuins");

                    scann.CancelInvoke("doSearchTargert");
                    scann.CancelInvoke("setSchedule");
                    scann.CancelInvoke("hiedSilder");
                    // Cannons additionally cancel onfinishFire.
                    scann.CancelInvoke("onfinishFire");
                    SCfg.self.cannonPool.returnObject(scann);
                    NGUITools.SetActive(scann.gameObject, false);
                    break;
                case "CommunicationsMast":
                    CommunicationsMast scommu = (CommunicationsMast)bs;
                    scommu.CancelInvoke("hideRuins");

                    scommu.CancelInvoke("doSearchTargert");
                    scommu.CancelInvoke("setSchedule");
                    scommu.CancelInvoke("hiedSilder");
                    SCfg.self.communicationsMastPool.returnObject(scommu);
                    NGUITools.SetActive(scommu.gameObject, false);
                    break;
                case "SElixir_Pump":
                    SElixir_Pump spump = (SElixir_Pump)bs;
                    spump.CancelInvoke("hideRuins");

                    spump.CancelInvoke("doSearchTargert");
                    // Collectors also stop their resource timer and any pending collection through
                    // CancelCharge.
                    spump.CancelInvoke("resourcesTask");
                    spump.CancelInvoke("hiedSilder");
                    spump.CancelInvoke("setSchedule");
                    spump.CancelCharge();
                    SCfg.self.elixirPumpPool.returnObject(spump);
                    NGUITools.SetActive(spump.gameObject, false);
                    break;
                case "SElixir_Storage":
                    SElixir_Storage sele = (SElixir_Storage)bs;
                    sele.CancelInvoke("hideRuins");

                    sele.CancelInvoke("doSearchTargert");
                    sele.CancelInvoke("setSchedule");
                    sele.CancelInvoke("hiedSilder");
                    SCfg.self.elixirStoragePool.returnObject(sele);
                    NGUITools.SetActive(sele.gameObject, false);
                    break;
                case "GoblinHut":
                    GoblinHut sgh = (GoblinHut)bs;
                    sgh.CancelInvoke("hideRuins");

                    sgh.CancelInvoke("doSearchTargert");
                    sgh.CancelInvoke("setSchedule");
                    sgh.CancelInvoke("hiedSilder");
                    SCfg.self.goblinHutPool.returnObject(sgh);
                    NGUITools.SetActive(sgh.gameObject, false);
                    break;
                case "SGold_Mine":
                    SGold_Mine sgmine = (SGold_Mine)bs;
                    sgmine.CancelInvoke("hideRuins");

                    sgmine.CancelInvoke("doSearchTargert");
                    sgmine.CancelInvoke("resourcesTask");
                    sgmine.CancelInvoke("setSchedule");
                    sgmine.CancelInvoke("hiedSilder");
                    sgmine.CancelCharge();
                    SCfg.self.goldMinePool.returnObject(sgmine);
                    NGUITools.SetActive(sgmine.gameObject, false);
                    break;
                case "SGold_Storage":
                    SGold_Storage sgs = (SGold_Storage)bs;
                    sgs.CancelInvoke("hideRuins");

                    sgs.CancelInvoke("doSearchTargert");
                    sgs.CancelInvoke("setSchedule");
                    sgs.CancelInvoke("hiedSilder");
                    SCfg.self.goldStoragePool.returnObject(sgs);
                    NGUITools.SetActive(sgs.gameObject, false);
                    break;
                case "SLaboratory":
                    SLaboratory sl2 = (SLaboratory)bs;
                    sl2.CancelInvoke("setSchedule");
                    sl2.CancelInvoke("doSearchTargert");
                    sl2.CancelInvoke("hideRuins");
                    // The laboratory also stops its research timer through cancelLaboratoryInvoke.
                    sl2.cancelLaboratoryInvoke();
                    sl2.CancelInvoke("hiedSilder");
                    SCfg.self.laboratoryPool.returnObject(sl2);
                    NGUITools.SetActive(sl2.gameObject, false);
                    break;
                case "SMortar":
                    SMortar smortar = (SMortar)bs;
                    smortar.CancelInvoke("hideRuins");

                    smortar.CancelInvoke("doSearchTargert");
                    smortar.CancelInvoke("setSchedule");
                    smortar.CancelInvoke("hiedSilder");
                    SCfg.self.mortarPool.returnObject(smortar);
                    NGUITools.SetActive(smortar.gameObject, false);
                    break;
                case "SSpell_Forge":
                    SSpell_Forge ssp = (SSpell_Forge)bs;
                    ssp.CancelInvoke("setSchedule");
                    ssp.CancelInvoke("doSearchTargert");
                    ssp.CancelInvoke("hideRuins");
                    ssp.CancelInvoke("hiedSilder");
                    // The spell forge also stops its spell-making timer through
                    // cancelMakingSpellInvoke.
                    ssp.cancelMakingSpellInvoke();
                    SCfg.self.spellForgePool.returnObject(ssp);
                    NGUITools.SetActive(ssp.gameObject, false);
                    break;
                case "STesla_Tower":
                    STesla_Tower sts = (STesla_Tower)bs;
                    sts.CancelInvoke("setSchedule");
                    sts.CancelInvoke("doSearchTargert");
                    sts.CancelInvoke("hideRuins");
                    sts.CancelInvoke("hiedSilder");
                    
                    // Tesla towers are destroyed instead of pooled, and teslaTowerPool is cleared
                    // after this loop.
                    Destroy(sts.gameObject);
                    break;
                case "STown_Hall":
                    STown_Hall sth = (STown_Hall)bs;
                    sth.CancelInvoke("setSchedule");
                    sth.CancelInvoke("doSearchTargert");
                    sth.CancelInvoke("hideRuins");
                    sth.CancelInvoke("hiedSilder");
                    SCfg.self.townHallPool.returnObject(sth);
                    NGUITools.SetActive(sth.gameObject, false);
                    break;
                case "STroop_Housing":
                    STroop_Housing sth2 = (STroop_Housing)bs;
                    sth2.CancelInvoke("setSchedule");
                    sth2.CancelInvoke("doSearchTargert");
                    sth2.CancelInvoke("hideRuins");
                    sth2.CancelInvoke("hiedSilder");
                    SCfg.self.troopHousingPool.returnObject(sth2);
                    NGUITools.SetActive(sth2.gameObject, false);
                    break;
                case "SWizard_Tower":
                    SWizard_Tower swt = (SWizard_Tower)bs;
                    swt.CancelInvoke("setSchedule");
                    swt.CancelInvoke("doSearchTargert");
                    swt.CancelInvoke("hideRuins");
                    swt.CancelInvoke("hiedSilder");
                    SCfg.self.wizardTowerPool.returnObject(swt);
                    NGUITools.SetActive(swt.gameObject, false);
                    break;
                case "SWorker_Building":
                    SWorker_Building swb = (SWorker_Building)bs;
                    swb.CancelInvoke("setSchedule");
                    swb.CancelInvoke("doSearchTargert");
                    swb.CancelInvoke("hiedSilder");
                    swb.CancelInvoke("hideRuins");
                    SCfg.self.workerBuildingPool.returnObject(swb);
                    NGUITools.SetActive(swb.gameObject, false);
                    break;
                case "Wall":
                    Wall sws = (Wall)bs;
                    sws.CancelInvoke("setSchedule");
                    sws.CancelInvoke("doSearchTargert");
                    sws.CancelInvoke("hiedSilder");
                    sws.CancelInvoke("hideRuins");
                    SCfg.self.wallPool.returnObject(sws);
                    NGUITools.SetActive(sws.gameObject, false);
                    break;
            }
        }
        SCfg.self.explosion2Pool.Clear();
        SCfg.self.teslaTowerPool.Clear();
        buildings.Clear();
        // Workers collected by getSFWorker are stopped first, so they let go of their building,
        // and then destroyed.
        foreach (SFWorker w in GLVar.characters)
        {
            w.finishWork();
            Destroy(w.gameObject);
        }
            buildingCount = 0;
            nowBuildingCount = 0;
            characters.Clear();
            GLVar.characters.Clear();
    }

    /// <summary>
    /// 分配储金罐储量
    /// </summary>
    /// <param name="gold">需要分配的总资源量</param>
    /// <param name="list">分配的对象集合</param>
    /// <param name="count">满的个数</param>
    public static int allocationGold(ref float gold, ArrayList list, int count)
    {
        if (count < 1)
        {
            return 0;
        }
        // The share is fixed for the whole pass, even though gold and count change inside the
        // loop.
        float agold = gold / count;
        foreach (SBuilding sb in list)
        {
            if (sb is SGold_Storage)
            {
                SGold_Storage sgs = (SGold_Storage)sb;
                if (sgs.isFull)
                {
                    continue;
                }
                int maxStoredGold = sb.stBuilding.building().MaxStoredGold;
                // When less gold remains than there are open storages, an even share would round
                // down to nothing, so the whole remainder goes to the next open storage instead.
                // Example: 1 gold over 2 storages goes entirely to the first.
                if (gold >= count)
                {
                    int totalResources = (int)(agold + sgs.resources);
                    if (maxStoredGold <= totalResources)
                    {//满了
                        gold = gold - (maxStoredGold - sgs.resources);
                        sgs.isFull = true;
                        sgs.resources = maxStoredGold;
                        count--;
                    }
                    else
                    {
                        // Only the whole part of the share is subtracted, so fractions stay in
                        // gold for the next pass. Example: 10 gold over 3 gives 3 to each; the
                        // recursion then sees 1 gold for 3 storages and gives it to the first.
                        gold = gold - (int)agold;
                        sgs.isFull = false;
                        sgs.resources = totalResources;
                    }
                }
                else
                {
                    int totalResources = (int)(gold + sgs.resources);
                    if (maxStoredGold <= totalResources)
                    {//满了
                        gold = gold - (maxStoredGold - sgs.resources);
                        sgs.isFull = true;
                        sgs.resources = maxStoredGold;
                        count--;
                    }
                    else
                    {
                        gold = 0;
                        sgs.isFull = false;
                        sgs.resources = totalResources;
                    }
                }
                //更新当前值
                sgs.nowResources = sgs.resources;
            }
        }

        if (gold > 0 && count > 0)
        {
            return allocationGold(ref gold, list, count);
        }
        return 0;
    }

    /// <summary>
    /// 分配储气罐储量
    /// </summary>
    public static int allocationElixir(ref float elixir, ArrayList list, int count)
    {
        if (count < 1)
        {
            return 0;
        }
        float aelixir = elixir / count;
        foreach (SBuilding sb in list)
        {
            if (sb is SElixir_Storage)
            {
                SElixir_Storage ses = (SElixir_Storage)sb;
                if (ses.isFull)
                {
                    continue;
                }
                int maxStoredElixir = sb.stBuilding.building().MaxStoredElixir;
                if (elixir >= count)
                {
                    int totalResources = (int)(aelixir + ses.resources);
                    if (maxStoredElixir <= totalResources)
                    {//满了
                        elixir = elixir - (maxStoredElixir - ses.resources);
                        ses.isFull = true;
                        ses.resources = maxStoredElixir;
                        count--;
                    }
                    else
                    {
                        elixir = elixir - (int)aelixir;
                        ses.isFull = false;
                        ses.resources = totalResources;
                    }
                }
                else
                {
                    int totalResources = (int)(elixir + ses.resources);
                    if (maxStoredElixir <= totalResources)
                    {//满了
                        elixir = elixir - (maxStoredElixir - ses.resources);
                        ses.isFull = true;
                        ses.resources = maxStoredElixir;
                        count--;
                    }
                    else
                    {
                        elixir = 0;
                        ses.isFull = false;
                        ses.resources = totalResources;
                    }
                }
                //更新当前值
                ses.nowResources = ses.resources;
            }
        }

        if (elixir > 0 && count > 0)
        {
            return allocationElixir(ref elixir, list, count);
        }
        return 0;
    }

    /// <summary>
    /// 初始化金币
    /// </summary>
    public static void initAllocationGold()
    {

        float gold = 0.0f;
        #region 计算当前储量
        //防止进入战场初始值为负数
        if (!stUser.isPVE)
        {
            gold = stUser.gold;
        }
        else
        {
            //去npc数据里面找，拿到仓库的数据
            Database.Npc npc = DNpcs.getById(stUser.id);
            NNpc npcCocService = StorageStruct.my.getMyNPCById(stUser.id);
            if (npc != null)
            {
                gold = npc.Gold;
            }
            if (npcCocService != null)
            {
                gold -= npcCocService.robG;
            }
            gold = gold < 0 ? 0 : gold;
        }
        #endregion
        float rate = 1;
        // When attacking a non-PVE village, only a share of its gold is exposed: the NumberValue
        // of global 33 divided by 100. For example, a NumberValue of 20 with 5000 gold exposes
        // 1000. The exposed amount is added to the attack's lootGold.
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            if (!stUser.isPVE)
            {
                Database.Global globalRate = DGlobals.getById(33);
                if (globalRate != null)
                {
                    rate = (globalRate.NumberValue) / 100f;
                }
                gold = (int)(gold * rate);
            }
            StorageStruct.attLoot.lootGold += (int)gold;
        }
        // When currMode is 0, reaching stUser.getMaxGold switches every gold mine to its
        // storage-full panel and stops charging. Falling below the maximum hides that panel and
        // restarts resourcesTask on mines that showed it.
        if (GLVar.currMode == 0)
        {
            if (gold >= stUser.getMaxGold())
            {
                GLVar.maxGold = true;
                foreach (SBuilding sb in GLVar.goldMines)
                {
                    if (sb.panelCharge.stateType != Panel_Charge.Type.StorageFill)
                    {
                        sb.CancelCharge();
                        sb.showStorageFill();
                    }
                }
            }
            else
            {
                GLVar.maxGold = false;
                foreach (SBuilding sb in GLVar.goldMines)
                {
                    if (sb.panelCharge.stateType == Panel_Charge.Type.StorageFill)
                    {
                        sb.panelCharge.hideCharge();
                        sb.resourcesTask();
                    }
                }
            }

        }
        
        #region 设置金币资源池

        // Non-PVE villages fill the town hall first, up to its MaxStoredGold, and only the rest
        // goes to the storages. Example: 12000 gold with a hall cap of 10000 leaves 2000 for the
        // storages.
        if (!stUser.isPVE)
        {

            STown_Hall stowHall = GLVar.town_Hall;
            int max = stowHall.stBuilding.building().MaxStoredGold;
            stowHall.gold_resources = gold > max ? max : (int)gold;
            stowHall.now_gold_Resources = stowHall.gold_resources;
            gold -= stowHall.gold_resources;
        }

        // Every storage is emptied and unmarked before allocation, so amounts from an earlier load
        // do not add up.
        ArrayList goldStorages = GLVar.goldStorages;
        int goldStorageCount = goldStorages.Count;
        foreach (SBuilding sb in goldStorages)
        {
            int maxStoredGold = sb.stBuilding.building().MaxStoredGold;
            if (sb is SGold_Storage)
            {
                SGold_Storage sgs = (SGold_Storage)sb;
                sgs.resources = 0;
                sgs.isFull = false;
            }
        }
        allocationGold(ref gold, goldStorages, goldStorageCount);

        // PVE villages fill the storages first, and whatever they cannot hold stays in the town
        // hall with no cap.
        if (stUser.isPVE)
        {
            STown_Hall stowHall = GLVar.town_Hall;
            stowHall.gold_resources = (int)gold;
            stowHall.now_gold_Resources = stowHall.gold_resources;
        }

        #endregion

        #region 计算储金罐状态
        // Each storage's maxResources is its capacity scaled by the same rate, and its fill ratio
        // picks the animation: 0.9 and above is full, 0.6 is percent60, 0.3 is percent30, and
        // anything lower is percent10. Example: 450 in a capacity of 1000 at rate 1 gives 0.45, so
        // percent30.
        foreach (SBuilding sb in GLVar.goldStorages)
        {
            if (sb is SGold_Storage)
            {
                float allResources = sb.stBuilding.building().MaxStoredGold * rate;
                SGold_Storage sgs = (SGold_Storage)sb;
                sgs.maxResources = (int)allResources;
                float rateResources = sgs.resources / allResources;
                string des = "percent10";
                if (rateResources >= 0.9f)
                {
                    des = "full";
                }
                else if (rateResources >= 0.6f)
                {
                    des = "percent60";
                }
                else if (rateResources >= 0.3f)
                {
                    des = "percent30";
                }
                
                #region 初始化换储金罐动画

                sb.sRole.storage(des);

                #endregion
            }
        }
        #endregion
    }

    /// <summary>
    /// 初始化圣水
    /// </summary>
    public static void initAllocationElixir()
    {
        float elixir = 0.0f;
        #region 计算当前储量
        if (!stUser.isPVE)
        {
            elixir = stUser.elixir;
        }
        else
        {
            Database.Npc npc = DNpcs.getById(stUser.id);
            NNpc npcCocService = StorageStruct.my.getMyNPCById(stUser.id);
            if (npc != null)
            {
                elixir = npc.Elixir;
            }
            if (npcCocService != null)
            {
                elixir -= npcCocService.robE;
            }
            elixir = elixir < 0 ? 0 : elixir;
        }
        #endregion
        float rate = 1;
        if (GLVar.currMode == GLVar.Mode.fight)
        {
            if (!stUser.isPVE)
            {
                Database.Global globalRate = DGlobals.getById(33);
                if (globalRate != null)
                {
                    rate = (globalRate.NumberValue) / 100f;
                }
                elixir = elixir * rate;
            }
            StorageStruct.attLoot.lootElixir += (int)elixir;
        }
        if (GLVar.currMode == 0)
        {
            if (elixir >= stUser.getMaxElixir())
            {
                GLVar.maxElixir = true;
                foreach (SBuilding sb in GLVar.elixirPumps)
                {
                    if (sb.panelCharge.stateType != Panel_Charge.Type.StorageFill)
                    {
                        sb.CancelCharge();
                        sb.showStorageFill();
                    }
                }
            }
            else
            {
                GLVar.maxElixir = false;
                foreach (SBuilding sb in GLVar.elixirPumps)
                {
                    if (sb.panelCharge.stateType == Panel_Charge.Type.StorageFill)
                    {
                        sb.panelCharge.hideCharge();
                        sb.resourcesTask();
                    }
                }
            }

        }
        
        #region 设置圣水资源池
        if (!stUser.isPVE)
        {
            STown_Hall stowHall = GLVar.town_Hall;
            int max = stowHall.stBuilding.building().MaxStoredElixir;
            stowHall.elixir_resources = elixir > max ? max : (int)elixir;
            stowHall.now_elixir_Resources = stowHall.elixir_resources;
            elixir -= stowHall.elixir_resources;
        }

        ArrayList elixirStorages = GLVar.elixirStorages;
        int ElixirStorageCount = elixirStorages.Count;
        foreach (SBuilding sb in elixirStorages)
        {
            int maxStoredElixir = sb.stBuilding.building().MaxStoredElixir;
            if (sb is SElixir_Storage)
            {
                SElixir_Storage ses = (SElixir_Storage)sb;
                ses.resources = 0;
                ses.isFull = false;
            }
        }
        allocationElixir(ref elixir, elixirStorages, ElixirStorageCount);

        if (stUser.isPVE)
        {
            STown_Hall stowHall = GLVar.town_Hall;
            stowHall.elixir_resources = (int)elixir;
            stowHall.now_elixir_Resources = stowHall.elixir_resources;
        }

        #endregion

        #region 计算储气罐状态
        foreach (SBuilding sb in GLVar.elixirStorages)
        {
            if (sb is SElixir_Storage)
            {
                float allResources = sb.stBuilding.building().MaxStoredElixir * rate;
                SElixir_Storage ses = (SElixir_Storage)sb;
                ses.maxResources = (int)allResources;
                float rateResources = ses.resources / allResources;
                string des = "percent10";
                if (rateResources >= 0.9f)
                {
                    des = "full";
                }
                else if (rateResources >= 0.6f)
                {
                    des = "percent60";
                }
                else if (rateResources >= 0.3f)
                {
                    des = "percent30";
                }
                
                #region 初始化储气罐动画
                    
                sb.sRole.storage(des);
                #endregion
            }
        }

        #endregion
    }

    /// <summary>
    /// 防守 分配资源池资源
    /// </summary>
    public static void allocationResources()
    {
        initAllocationGold();//分配储金罐资源
        initAllocationElixir();//分配储气罐资源
    }

    /// <summary>
    /// 计算奖杯数
    /// </summary>
    public static void getCup()
    {
        double winPoints = StorageStruct.my.points;
        double lostPoints = stUser.points;
        int x1 = (int)(60 * (1 - 1 / (1 + System.Math.Pow(10, (lostPoints - winPoints) / 400))));
        double x2 = 40 * (0 - 1 / (1 + System.Math.Pow(10, (lostPoints - winPoints) / 400)));
        x2 = System.Math.Abs(x2);
        // An attacker at or below 800 points loses only attacker/1000 of that amount, so 500
        // points turn a loss of 20 into 10.
        if (winPoints <= 800)
        {
            x2 = (winPoints / 1000 * x2);
        }
        // Unless the attacker has 0 points, both values are raised to at least 1; lostPoint is
        // then truncated to an int.
        if (winPoints != 0)
        {
            x1 = x1 < 1 ? 1 : x1;
            x2 = x2 < 1 ? 1 : x2;
        }
        StorageStruct.attLoot.lootPoint = x1;
        StorageStruct.attLoot.lostPoint = (int)x2;
    }

    /// <summary>
    /// 填充兵营空间(死亡/生成消耗空间)
    /// </summary>
    public static STroop_Housing updateTroopHousings(int housingSpace)
    {
        STroop_Housing troop = getMinTroopHousings();
        int maxTroop = troop.maxNum - troop.nowNum;
        if (maxTroop >= housingSpace)
        {//当兵营空间足够使，该兵营排队结束
            troop.nowNum += housingSpace;
            return troop;
        }
        //当兵营空间不够，消耗完当前兵营，并进行下一个兵营的消耗
        troop.nowNum += maxTroop;
        housingSpace -= maxTroop;//进入下一个兵营
        troop = getMinTroopHousings();//进入下一个兵营
        maxTroop = troop.maxNum - troop.nowNum;
        if (maxTroop > 0)
        {
            return updateTroopHousings(housingSpace);
        }
        return null;
    }

    /// <summary>
    /// 更新maxnum的兵营
    /// </summary>
    public static STroop_Housing getMinTroopHousings2(int count)
    {
        ArrayList list = GLVar.troopHousings;
        foreach (STroop_Housing sth in list)
        {
            int maxTroop2 = sth.maxNum - sth.nowNum;
            if (maxTroop2 >= count)
            {
                return sth;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取最小的兵营
    /// </summary>
    public static STroop_Housing getMinTroopHousings()
    {
        ArrayList list = GLVar.troopHousings;
        STroop_Housing result = null;
        int maxTroop = 0;
        foreach (STroop_Housing sth in list)
        {
            int maxTroop2 = sth.maxNum - sth.nowNum;
            if (result == null)
            {
                maxTroop = maxTroop2;
                result = sth;
            }
            else if (maxTroop2 > maxTroop)
            {
                maxTroop = maxTroop2;
                result = sth;
            }
        }
        return result;
    }

    /// <summary>
    /// 初始化生产兵种的占用兵营空间
    /// </summary>
    public static void initTroopHousings2()
    {
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || GLVar.currMode == GLVar.Mode.visit)
        {
            return;
        }
        foreach (StCharacter sc in stUser.characters)
        {
            if (sc.num <= 0)
            {
                continue;
            }
            else
            {
                for (int i = 0; i < sc.num; i++)
                {
                    int housingSpace = sc.character().HousingSpace;
                    STroop_Housing sth = updateTroopHousings(housingSpace);
                    if (sth == null)
                    {
                        return;
                    }
                    object oo = sth.countIDs[sc.characterId];
                    ArrayList al = new ArrayList();
                    if (oo != null)
                    {
                        al = (ArrayList)oo;
                    }
                    int idxx = 0;
                    // Once a housing shows troopHousingMaxCount figures, one figure of the
                    // most-shown type is picked at random and hidden before the new one is added,
                    // so the number of visible figures per housing stays at the cap.
                    if (sth.count >= GLVar.troopHousingMaxCount)
                    {
                        ArrayList maxIndexs = new ArrayList();
                        object oMax = null;
                        foreach (DictionaryEntry de in sth.countIDs)
                        {
                            ArrayList lals = (ArrayList)de.Value;
                            if (lals != null && lals.Count > maxIndexs.Count)
                            {
                                oMax = de.Key;
                                maxIndexs = lals;
                            }
                        }
                        idxx = NumEx.NextInt(maxIndexs.Count);
                        idxx = (int)maxIndexs[idxx];
                        SFCharacter sfc = (SFCharacter)characters[idxx];
                        if (sfc != null)
                        {
                            if (oMax != null)
                            {
                                // Remove with a boxed int removes by value, dropping that index
                                // from the type's list. The hidden figure itself stays in
                                // characters, so the other stored indices remain valid.
                                maxIndexs.Remove(idxx);
                                sth.countIDs[oMax] = maxIndexs;
                            }
                            CharacterPool.returnObj(sfc);
                            NGUITools.SetActive(sfc.gameObject, false);
                        }
                    }

                    // ArrayList.Add returns the new element's index, and that index is what
                    // countIDs stores.
                    idxx = characters.Add(FPublic.deployCharacter(sc.character().Name, sc.getLvl(), sth.point.position, null, null, -1, sth));
                    al.Add(idxx);

                    sth.countIDs[sc.characterId] = al;

                    if (sth.count < GLVar.troopHousingMaxCount)
                    {
                        sth.count++;
                    }
                }
            }
        }
    }

    /// <param name="characterNum">战场对应的信息</param>
    public static int initTroopHousings(Hashtable characterNum)
    {
        if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || GLVar.currMode == GLVar.Mode.visit)
        {
            return 0;
        }
        if (characterNum == null)
        {
            characterNum = new Hashtable();
            foreach (StCharacter sc in stUser.characters)
            {
                characterNum.Add(sc.characterId, sc.num);
            }
        }
        //房间中的兵营，需要被占用的空间
        foreach (StCharacter sc in stUser.characters)
        {
            float housingSpace = sc.character().HousingSpace;
            int num = (int)characterNum[sc.characterId];
            if (num < 1)
            {
                continue;
            }
            //控制不能超出最大空间
            STroop_Housing sth = getMinTroopHousings();
            if (sth != null)
            {
                int maxTroop = sth.maxNum - sth.nowNum;
                int maxCharacter = (int)(maxTroop / housingSpace);
                if (maxCharacter < 1)
                {//当兵种个数为0时，则不生成该兵种
                    continue;
                }
                if (num > maxCharacter)
                {
                    sth.nowNum += (int)(maxCharacter * housingSpace);
                    for (int i = 0; i < maxCharacter; i++)
                    {
                        characters.Add(FPublic.deployCharacter(sc.character().Name, sc.getLvl(), sth.point.position, null, null, -1, sth));
                    }
                    num = num - maxCharacter;
                }
                else
                {
                    sth.nowNum += (int)(num * housingSpace);
                    for (int i = 0; i < num; i++)
                    {
                        characters.Add(FPublic.deployCharacter(sc.character().Name, sc.getLvl(), sth.point.position, null, null, -1, sth));
                    }
                    num = 0;
                }
                characterNum[sc.characterId] = num;
                if (num > 0)
                {
                    return initTroopHousings(characterNum);
                }
            }
        }
        return 0;
    }
    /// <summary>
    /// 初始化建筑物对应方向
    /// </summary>
    public static void initBuildingDirection()
    {
        if (GLVar.town_Hall == null)
        {
            return;
        }
        
        //迫击炮
        foreach (SMortar sm in GLVar.mortars)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || sm.stBuilding.cooldown > 0)
            {
                sm.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else 
            {
                sm.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
        //加农
        foreach (SCannon sm in GLVar.cannons)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || sm.stBuilding.cooldown > 0)
            {
                sm.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else 
            {
                sm.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
        }
        //箭塔
        foreach (SArcher_Tower sm in GLVar.archer_Towers)
        {
            sm.palyDial(GLVar.town_Hall.transform.localPosition);
        }
        //法塔
        foreach (SWizard_Tower sm in GLVar.wizard_Towers)
        {
            sm.palyDial(GLVar.town_Hall.transform.localPosition);
        }
        //哨塔
        foreach (SBow sm in GLVar.bows)
        {
            if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack || sm.stBuilding.cooldown > 0)
            {
                sm.palyDial(false, GLVar.town_Hall.transform.localPosition, false);
            }
            else 
            {
                sm.palyDial(true, GLVar.town_Hall.transform.localPosition, false);
            }
            
        }
    }

    /// <summary>
    /// 初始化兵营的数据
    /// </summary>
    public void startBarrackFactorys()
    {
        foreach (SBarrack sm in GLVar.barracks)
        {
            sm.initLocalData();
            if (GLVar.currMode == 0 && sm.stBuilding.cooldown == 0 && !sm.regen)
            {
                sm.initTrainingCharateInvoke(null, null);
            }
        }
    }
    /// <summary>
    /// 初始化咒语锻刀匠台的数据
    /// </summary>
    public void startSpellForgeFactorys()
    {
        if (GLVar.spell_Forge != null)
        {
            GLVar.spell_Forge.initSpellForgeData();
            if (GLVar.currMode == 0 && GLVar.spell_Forge.stBuilding.cooldown == 0 && !GLVar.spell_Forge.regen)
            {
                GLVar.spell_Forge.initMakingSpellInvoke(null, null);
            }
        }
    }

    /// <summary>
    /// 初始化实验室数据
    /// </summary>
    public void startLaboratoryFactorys()
    {
        if (GLVar.laboratory != null)
        {
            GLVar.laboratory.initData();
            if (GLVar.currMode == 0 && GLVar.laboratory.stBuilding.cooldown == 0 && !GLVar.laboratory.regen)
            {
                GLVar.laboratory.initLaboratoryInvoke(null, null);
            }
        }
    }

    /// <summary>
    /// 获取对手再次平衡操作的地图长度X和长度Y
    /// </summary>
    public static Vector2 getNextXY(Vector2 _v2, int size)
    {
        int x = (int)_v2.x;
        int y = (int)_v2.y;
        Vector2 vector2 = _v2 - GLVar.historicalCoordinates;
        int xC = (int)vector2.x;
        int yC = (int)vector2.y;
        if (x == xC && y == yC)
        {
            return IdleCoordinates(_v2, size);
        }
        if (xC == -1)
        {
            x -= size;
        }
        if (xC == 1)
        {
            x += size;
        }
        if (yC == -1)
        {
            y -= size;
        }
        if (yC == 1)
        {
            y += size;
        }
        if (x > 39 || x < 0 || y > 39 || y < 0)
        {
            return IdleCoordinates(_v2, size);
        }
        SMapUnit lattice = GLVar.lattices[x, y];
        if (lattice != null)
        {
            return IdleCoordinates(_v2, size);
        }
        _v2 = new Vector2(x, y);
        return _v2;
    }
    /// <summary>
    /// 寻找空闲
    /// </summary>
    public static Vector2 IdleCoordinates(Vector2 v2, int size)
    {
        int x = (int)v2.x;
        int y = (int)v2.y;
        for (int j = 0; j < 4; j++)
        {
            int xC = x;
            int yC = y;
            switch (j)
            {
                case 0:
                    xC = x - size;
                    break;
                case 1:
                    xC = x + size;
                    break;
                case 2:
                    yC = y - size;
                    break;
                case 3:
                    yC = y + size;
                    break;
            }
            if (xC > 39 || xC < 0 || yC > 39 || yC < 0)
            {
                continue;
            }
            SMapUnit lattice = GLVar.lattices[xC, yC];
            if (lattice != null)
            {
                continue;
            }
            v2 = new Vector2(xC, yC);
            break;
        }
        return v2;
    }
    /// <summary>
    /// 显示边框
    /// </summary>
    public void showEdge()
    {
        NGUITools.SetActive(edgesPanel.gameObject, true);
        TweenAlpha ta = edgesPanel.GetComponent<TweenAlpha>();
        if (ta != null)
        {
            ta.Reset();
            ta.Play(true);
            ta.onFinished = hideEdge;
        }
    }
    /// <summary>
    /// 隐藏边框
    /// </summary>
    public void hideEdge(UITweener tween)
    {
        UIPanel sele = tween.GetComponent<UIPanel>();
        if (sele != null)
        {
            NGUITools.SetActive(sele.gameObject, false);
        }
    }

    /// <summary>
    /// 自适应平滑相机
    /// </summary>
    public void setmainCamera(Transform transform)
    {
        SmoothFollow sf = SCfg.self.mainCamera.GetComponent<SmoothFollow>();
        if (sf != null)
        {
            sf.target = transform;
            Invoke("delmainCamera", 0.5f);
        }
    }
    public void delmainCamera()
    {
        SmoothFollow sf = SCfg.self.mainCamera.GetComponent<SmoothFollow>();
        if (sf != null)
        {
            sf.target = null;
        }
    }

    /// <summary>
    /// 获取某一方向的空闲坐标
    /// </summary>
    public Vector2 getIdleCoordinate(STown.Direction type, int size)
    {
        float x = NumEx.NextInt(0, 39);
        float y = NumEx.NextInt(0, 39);
        Vector2 v2 = Vector2.one;
        switch (type)
        {
            case Direction.Top:
                for (; x < 40; x++)
                {
                    for (; y < 40; y++)
                    {
                        v2 = new Vector2(x, y);
                        if (getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Bottom:
                for (; x > -1; x--)
                {
                    for (; y > -1; y--)
                    {
                        v2 = new Vector2(x, y);
                        if (getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Left:
                for (; x < 40; x++)
                {
                    for (; y > -1; y--)
                    {
                        v2 = new Vector2(x, y);
                        if (getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
            case Direction.Right:
                for (; x > -1; x--)
                {
                    for (; y < 40; y++)
                    {
                        v2 = new Vector2(x, y);
                        if (getPlace2(v2, size))
                        {
                            return v2;
                        }
                    }
                }
                break;
        }
        return new Vector2(-1, -1);
    }
    /// <summary>
    /// 产生随机障碍物
    /// </summary>
    public void generateObstacle()
    {
        int rand = NumEx.NextInt(1, 4);
        Direction direction = Direction.Top;
        switch (rand)
        {
            case 1:
                direction = Direction.Top;
                break;
            case 2:
                direction = Direction.Bottom;
                break;
            case 3:
                direction = Direction.Left;
                break;
            case 4:
                direction = Direction.Right;
                break;
        }
        //查找可打破障碍物的信息
        if (obstacleList.Count == 0)
        {
            ArrayList obsList = DObstacles.getAll();
            foreach (Database.Obstacle ob in obsList)
            {
                if (ob.Renascence == 1)
                {//该障碍物可以消失
                    obstacleList.Add(ob);
                }
            }
        }
        int length = obstacleList.Count;
        int index = NumEx.NextInt(length);
        Database.Obstacle obstacle = (Database.Obstacle)obstacleList[index];
        Vector2 v2 = Vector2.one;
        if (obstacle != null)
        {
            v2 = getIdleCoordinate(direction, obstacle.Width);
            if (v2.x > -1 && v2.y > -1)
            {
                addObstacle(obstacle, v2);
            }
        }
    }

    /// <summary>
    /// 添加联盟城堡
    /// </summary>
    public void addAllianceCastle()
    {
        if (GLVar.allianceCastle == null)
        {
            if (!stUser.isPVE) 
            {
                //用全局的坐标点
                Database.Global global = DGlobals.getById(101);
                Database.Global global2 = DGlobals.getById(102);
                if (global != null && global2 != null)
                {
                    Database.Building building = DBuildings.getById(100001401);
                    if (building != null)
                    {
                        SAlliance_Castle sallian = SCfg.self.allianceCastlePool.borrowObject();
                        sallian.initLocalPosition();
                        GameObject go = sallian.gameObject;
                        if (go != null)
                        {
                            SBuilding sb = cloneRes(go, buildingsPanel.transform).GetComponent<SBuilding>();
                            if (sb != null)
                            {
                                StBuilding st = new StBuilding(StorageStruct.my.newMaxId(), building.GID, StorageStruct.my.id, 0, global.NumberValue, global2.NumberValue, 0, true);
                                sb.initBuilding(STown.State.load, st);
                                buildings.Add(sb);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 判断单位周围是否有城墙
    /// </summary>
    public bool isNeighborWall(SMapUnit unit)
    {
        bool flag = false;
       
        if (!(unit is Wall))
        {
            return flag;
        }
        Vector2 mapXY2 = unit.mapXY;
        Vector2 v21 = new Vector2(mapXY2.x - 1, mapXY2.y);
        Vector2 v22 = new Vector2(mapXY2.x, mapXY2.y - 1);
        Vector2 v23 = new Vector2(mapXY2.x, mapXY2.y + 1);
        Vector2 v24 = new Vector2(mapXY2.x + 1, mapXY2.y);
        if (!flag)
        {
            flag = (neighborWall(v21) != null);
        }
        if (!flag)
        {
            flag = (neighborWall(v22) != null);
        }
        if (!flag)
        {
            flag = (neighborWall(v23) != null);
        }
        if (!flag)
        {
            flag = (neighborWall(v24) != null);
        }
        return flag;
    }

    /// <summary>
    /// 判断墙的邻边
    /// </summary>
    public SMapUnit neighborWall(Vector2 v2)
    {
        SMapUnit result = null;
        if (v2.x >= 0 && v2.x <= 39 && v2.y >= 0 && v2.y <= 39)
        {
            SMapUnit unit = GLVar.lattices[(int)v2.x, (int)v2.y];
            if (unit != null)
            {
                WallScript ws = unit.wallScript;
                if (ws != null)
                {
                    result = unit;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// 选择折线墙
    /// </summary>
    public void selectTheLineWall(SMapUnit unit)
    {
        GLVar.state = STown.State.selectLine;
        //清除前面点击的箭头
        SMapUnit u = (SMapUnit)GLVar.selectedUnit;
        if (u != null)
        {
            if (u.arrow != null)
            {
                NGUITools.SetActive(u.arrow.gameObject, false);
            }
            if (u.nameLabel != null)
            {
                NGUITools.SetActive(u.nameLabel.gameObject, false);
            }
            if (u.lvlLabel != null)
            {
                NGUITools.SetActive(u.lvlLabel.gameObject, false);
            }
        }
        // Cleared before the type check, so selecting a non-wall leaves selectWalls empty.
        selectWalls.Clear();
        //四个方向
        if (!(unit is Wall))
        {
            return;
        }
        Vector2 mapXY2 = unit.mapXY;
        selectWalls.Add(unit);//add self
        int newy = (int)mapXY2.y;
        int newx = (int)mapXY2.x;
        for (int y = newy + 1; y <= 39; y++)
        {
            Vector2 v21 = new Vector2(newx, y);
            SMapUnit neighborWalls = neighborWall(v21);
            if (neighborWalls != null)
            {
                selectWalls.Add(neighborWalls);
            }
            else 
            {
                break;
            }
        }
        for (int y = newy - 1; y >= 0; y--)
        {
            Vector2 v21 = new Vector2(newx, y);
            SMapUnit neighborWalls = neighborWall(v21);
            if (neighborWalls != null)
            {
                selectWalls.Add(neighborWalls);
            }
            else
            {
                break;
            }
        }


        // A run along y has priority. Example: a clicked wall at (5, 5) with walls at (5, 6) and
        // (5, 7) gives a Y run of three; a lone wall whose only neighbour is (6, 5) gives an X
        // run; no neighbours gives NO.
        if (selectWalls.Count == 1)
        {
            for (int x = newx + 1; x <= 39; x++)
            {
                Vector2 v21 = new Vector2(x, newy);
                SMapUnit neighborWalls = neighborWall(v21);
                if (neighborWalls != null)
                {
                    selectWalls.Add(neighborWalls);
                }
                else
                {
                    break;
                }
            }
            for (int x = newx - 1; x >= 0; x--)
            {
                Vector2 v21 = new Vector2(x, newy);
                SMapUnit neighborWalls = neighborWall(v21);
                if (neighborWalls != null)
                {
                    selectWalls.Add(neighborWalls);
                }
                else
                {
                    break;
                }
            }
            if (selectWalls.Count == 1)
            {
                direction = "NO";//无法旋转
            }
            else
            {
                direction = "X";
                SMapUnit unij = null;
                SMapUnit unij2 = null;
                // The walls with the smallest and largest x get sprite_1 and sprite_4; in a Y run
                // the smallest and largest y get sprite_2 and sprite_3. Rotation swaps between
                // these pairs.
                foreach (SMapUnit u2 in selectWalls)
                {
                    if (unij == null)
                    {
                        unij = u2;
                    }
                    else if (u2.mapXY.x < unij.mapXY.x)
                    {
                        unij = u2;
                    }
                    if (unij2 == null)
                    {
                        unij2 = u2;
                    }
                    else if (u2.mapXY.x > unij2.mapXY.x)
                    {
                        unij2 = u2;
                    }
                }
                if (unij != null && unij.arrow != null)
                {
                    unij.arrow.line(unij.arrow.sprite_1);
                }
                if (unij2 != null && unij2.arrow != null)
                {
                    unij2.arrow.line(unij2.arrow.sprite_4);
                }
            }
        }
        else
        {
            direction = "Y";
            SMapUnit unij = null;
            SMapUnit unij2 = null;
            foreach (SMapUnit u2 in selectWalls)
            {
                if (unij == null)
                {
                    unij = u2;
                }
                else if (u2.mapXY.y < unij.mapXY.y)
                {
                    unij = u2;
                }
                if (unij2 == null)
                {
                    unij2 = u2;
                }
                else if (u2.mapXY.y > unij2.mapXY.y)
                {
                    unij2 = u2;
                }
            }
            if (unij != null && unij.arrow != null)
            {
                unij.arrow.line(unij.arrow.sprite_2);
            }
            if (unij2 != null && unij2.arrow != null)
            {
                unij2.arrow.line(unij2.arrow.sprite_3);
            }
        }
        // Cells are freed at orgXY, the position where the walls were last placed, so during
        // getPlaceWallLine the run does not block its own new position.
        foreach (SMapUnit u2 in selectWalls)
        {
            emptyLattice(u2.poor(u2.orgXY, u2.InitXY), u2.tiled._num, u2);//清空城墙因拖动产生的数组中空格
        }
        foreach (SMapUnit u2 in selectWalls)
        {
            if (u2.tiled != null)
            {
                WallScript ws = u2.wallScript;
                if (ws != null)
                {
                    unit.wallScript.init(u2, WallScript.Type.empty);
                    NGUITools.SetActive(ws.bottomRight, false);

                    NGUITools.SetActive(ws.bottomLeft, false);
                }
                initWallLine(u2, true);
                u2.nowXY.z = -700;
                u2.gameObject.transform.localPosition = u2.nowXY;
            }
        }
    }

    /// <summary>
    /// 初始化当前城墙上面的横线
    /// </summary>
    public void initWallLine(SMapUnit unit, bool isPutDownState)
    {
        unit.tiled.gameObject.SetActive(true);
        if (isPutDownState)
        {
            unit.isClick = true;
            unit.tiled.color = Utl.newColor(0,255,0);
            if (self.panelAdd != null)
            {
                self.panelAdd.addSprite.color = Utl.newColor(255,255,255);
            }
        }
        else
        {
            unit.isClick = false;
            unit.tiled.color = Utl.newColor(255,34,47);
            if (self.panelAdd != null)
            {
                self.panelAdd.addSprite.color = Utl.newColor(86, 103, 78);
            }
        }
    }
    /// <summary>
    /// 城墙旋转
    /// </summary>
    public void rotateSelectTheLineWall()
    {
        if (GLVar.state != STown.State.selectLine)
        {
            return;
        }
        SMapUnit unit = (SMapUnit)GLVar.selectedUnit;
        if (unit == null || !(unit is Wall))
        {
            return;
        }
        Vector2 v2 = unit.mapXY;
        if (self.direction == "NO")
        {
            return;
        }
        if (self.direction == "X")
        {
            foreach (SMapUnit u in self.selectWalls)
            {
                float x = u.mapXY.x - v2.x;
                if (x > 0)
                {
                    u.mapXY.x = v2.x;
                    u.mapXY.y = v2.y + x;
                }
                if (x < 0)
                {
                    u.mapXY.x = v2.x;
                    u.mapXY.y = v2.y + x;
                }
                u.transform.localPosition = u.InitXY + STown.getByXy(u.mapXY.x, u.mapXY.y);
                u.nowXY = u.transform.localPosition;
                u.nowXY.z = -700;
                u.transform.localPosition = u.nowXY;
            }
            // getPlaceWallLine runs once for the whole run; the flag b only guarantees that.
            bool b = false;
            bool c = false;
            foreach (SMapUnit u in self.selectWalls)
            {
                if (!b)
                {
                    b = true;
                    c = getPlaceWallLine(self.selectWalls);
                }
            }
            foreach (SMapUnit u in self.selectWalls)
            {
                // When the run fits, orgXY takes the new position and isSubmit is set; either way
                // every wall is tinted green or red by the check's result.
                if (c)
                {
                    u.orgXY = u.transform.localPosition;
                    u.isSubmit = true;
                }
                initWallLine(u, c);
                // The end markers switch to the other axis's sprites, sprite_1 to sprite_2 and
                // sprite_4 to sprite_3, so they match the run's new Y layout.
                if (u.arrow != null)
                {
                    if (u.arrow.lineOn(u.arrow.sprite_1))
                    {
                        u.arrow.line(u.arrow.sprite_2);
                    }
                    if (u.arrow.lineOn(u.arrow.sprite_4))
                    {
                        u.arrow.line(u.arrow.sprite_3);
                    }
                }
            }
        }
        if (self.direction == "Y")
        {
            foreach (SMapUnit u in self.selectWalls)
            {
                float y = u.mapXY.y - v2.y;
                if (y > 0)
                {
                    u.mapXY.y = v2.y;
                    u.mapXY.x = v2.x - y;
                }
                if (y < 0)
                {
                    u.mapXY.y = v2.y;
                    u.mapXY.x = v2.x - y;
                }
                u.transform.localPosition = u.InitXY + STown.getByXy(u.mapXY.x, u.mapXY.y);
                u.nowXY = u.transform.localPosition;
                u.nowXY.z = -700;
                u.transform.localPosition = u.nowXY;
            }
            bool b = false;
            bool c = false;
            foreach (SMapUnit u in self.selectWalls)
            {
                if (!b)
                {
                    b = true;
                    c = getPlaceWallLine(self.selectWalls);
                }
            }
            foreach (SMapUnit u in self.selectWalls)
            {
                if (c)
                {
                    u.orgXY = u.transform.localPosition;
                    u.isSubmit = true;
                }
                initWallLine(u, c);
                // The reverse mapping, sprite_2 to sprite_4 and sprite_3 to sprite_1, turns the
                // end markers back to the X layout.
                if (u.arrow != null)
                {
                    if (u.arrow.lineOn(u.arrow.sprite_2))
                    {
                        u.arrow.line(u.arrow.sprite_4);
                    }
                    if (u.arrow.lineOn(u.arrow.sprite_3))
                    {
                        u.arrow.line(u.arrow.sprite_1);
                    }
                }
            }
        }
        isRotate = true;
        // Swaps the axis so the next call rotates the run as laid out now; a lone wall ("NO") has
        // already returned above.
        self.direction = self.direction == "X" ? "Y" : "X";
    }

}
