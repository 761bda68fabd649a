// The start: does the engine's part for the game's scripts, as a scene and its prefabs would.
// It builds the scene objects that the code expects, registers a prefab builder for each
// Resources path that the code loads, runs frames and turns typed commands into the touches
// and clicks that the screen would deliver.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class GameHost
{
    public static GameObject UiRoot;

    /// <summary>Inspector GameObject fields that hold a template for cells or sub-views.</summary>
    static readonly Dictionary<string, Type> Templates = new Dictionary<string, Type>
    {
        { "CellEmail.prefableAttackArmy", typeof(CellMailFightArmy) },
        { "CellTask.prefableExpRes", typeof(UICResExpEffect) },
        { "UICChat.chatPreable", typeof(CellChat) },
        { "UICSearchClan.prefableClan", typeof(CellClan) },
        { "UICOneClan.prefableOCMember", typeof(CellClanMembers) },
        { "UICreateSpell.prefableTraining", typeof(CellTrainingArmy) },
        { "UICreateSpell.prefableOwn", typeof(CellOwnArmy) },
        { "UICreateSpell.prefableCreate", typeof(CellBarrackArmy) },
        { "UICreateSpell.prefableUIC", typeof(UICSpellInfo) },
        { "UIMainBotAnchor.preBotBtn", typeof(CellMainBotBtn) },
        { "UIOwnerAC.prefabelIconObj", typeof(CellChooseACIcon) },
        { "UIOwnerAC.prefableUISAC", typeof(UICSearchClan) },
        { "UIOwnerAC.prefableUIOAC", typeof(UICOneClan) },
        { "UIPActivity.prefableActivityObj", typeof(CellActivity) },
        { "UIPActivity.prefableExpRes", typeof(UICResExpEffect) },
        { "UIPAttackEnd.prefableLostArmy", typeof(CellLostArmys) },
        { "UIPAttackTarget.prefableArmy", typeof(CellAttArmy) },
        { "UIPBeFightedNote.bfdPrefableObj", typeof(CellFighedScore) },
        { "UIPMail.cellMailObj", typeof(CellEmail) },
        { "UIPMail.cellPlayMailObj", typeof(CellPlayerMail) },
        { "UIPMail.prefableUIOAC", typeof(UICOneClan) },
        { "UIPMyAnchor.prefableUIChat", typeof(UICChat) },
        { "UIPRank.cellTopPlayer", typeof(CellTopPlayer) },
        { "UIPRank.cellTopClan", typeof(CellTopClan) },
        { "UIPRank.prefableUIOAC", typeof(UICOneClan) },
        { "UIPRank.prefableUISAC", typeof(UICSearchClan) },
        { "UIPSet.prefabeLanguage", typeof(CellLanguage) },
        { "UIPTask.taskPrefable", typeof(CellTask) },
        { "UIPShop.firstPrefab", typeof(CellShop1) },
        { "UIPShop.prefabOneShop", typeof(CellShop2) },
        { "UIPVisit.prefableVW2", typeof(CellOwnArmy) },
        { "UISpellForge.prefableOwn", typeof(CellOwnArmy) },
        { "UISpellForge.prefableUnlock", typeof(CellUnLock) },
        { "UITownHall.prefableUnlock", typeof(CellUnLock) },
        { "UIBarrack.prefableUnlock", typeof(CellUnLock) },
        { "UIAllianceCastle.prefableArmy", typeof(CellOwnArmy) },
        { "UITrHResearch.prefableTroop", typeof(CellTroopResearch) },
        { "UITrHResearch.prefableUIC", typeof(UICCharacter) },
        { "UITrHResearch.prefableUICSpell", typeof(UICSpellInfo) },
        { "UITroopHourse.prefableArmy", typeof(CellOwnArmy) },
        { "UIBarrackTrain.prefableTraining", typeof(CellTrainingArmy) },
        { "UIBarrackTrain.prefableOwn", typeof(CellOwnArmy) },
        { "UIBarrackTrain.prefableCreate", typeof(CellBarrackArmy) },
        { "UIBarrackTrain.prefableUIC", typeof(UICCharacter) },
    };

    /// <summary>Inspector GameObject fields whose object carries a component (a grid or table the code fills).</summary>
    static readonly Dictionary<string, Type> Holders = new Dictionary<string, Type>
    {
        { "UIPShop.firstWrap", typeof(UIGrid) },
        { "UIPBeFightedNote.bfdGridObj", typeof(UIGrid) },
        { "UICChat.chatTableObj", typeof(UITable) },
        { "UIPMail.mailWrap", typeof(UIGrid) },
        { "UIPMail.tableMailWrap", typeof(UITable) },
        { "UIPTask.taskGrid", typeof(UIGrid) },
        { "UIPAttackTarget.armyGrid", typeof(UIGrid) },
        { "UIPAttackEnd.gridWrap", typeof(UIGrid) },
        { "UIPActivity.tableObj", typeof(UITable) },
        { "UIBarrackTrain.trainTopGrid", typeof(UIGrid) },
        { "UIBarrackTrain.ownGrid", typeof(UIGrid) },
        { "UIBarrackTrain.createGrid", typeof(UIGrid) },
        { "UICreateSpell.trainTopGrid", typeof(UIGrid) },
        { "UICreateSpell.ownGrid", typeof(UIGrid) },
        { "UICreateSpell.createGrid", typeof(UIGrid) },
        { "UITrHResearch.researchGrid", typeof(UIGrid) },
        { "UIBarrack.armyGrid", typeof(UIGrid) },
        { "UIBarrack.unlockGrid", typeof(UIGrid) },
        { "UISpellForge.ownGrid", typeof(UIGrid) },
        { "UISpellForge.unlockGrid", typeof(UIGrid) },
        { "UITroopHourse.armyGrid", typeof(UIGrid) },
        { "UIAllianceCastle.armyGrid", typeof(UIGrid) },
    };

    /// <summary>
    /// Tab groups: "Class.field" (the group's object; "Class." the view's own) -> the handler that each
    /// tab Checkbox_00, _01, ... tells when checked; "field:handler" makes that field's object the tab.
    /// </summary>
    static readonly Dictionary<string, string[]> Tabs = new Dictionary<string, string[]>
    {
        { "UICChat.chatTagWrapObj", new[] { "pubChatOnActivate", "priChatOnActivate", "clanChatOnActivate" } },
        { "UIOwnerAC.", new[] { "OnActivateTag1", "OnActivateTag2", "tag3Obj:OnActivateTag3" } },
        { "UIPMail.tagBoxObj", new[] { "OnActivateAttLog", "OnActivateInbox", "OnActivateService", "OnActivateToWriteMail" } },
        { "UIPRank.boxWrapObj", new[] { "OnActivatePlayer", "OnActivateClan", "OnActivateSearch" } },
    };

    /// <summary>Fields that the code fills itself at run time: a scene leaves them empty.</summary>
    static readonly HashSet<string> RuntimeFields = new HashSet<string>
    {
        "fc", "sfWorker", "sRole", "target", "leader", "m_NearestUnit", "m_currNearestUnit", "tempTarget",
        "_aiPath", "toUnit", "mapUnit", "moveInOutTW", "explosionMovieClip", "_movieClip",
        "_twpos",
    };

    /// <summary>Rows of stars: "Class.field" -> the sprite the code gives a star that is won; each row holds Sprite_1..3.</summary>
    static readonly Dictionary<string, string> Stars = new Dictionary<string, string>
    {
        { "UIPAttackEnd.starsObj", "fubeng_jiangying_04" },
        { "UIPAttackTarget.botLtStar", "fubeng_xingxing_01" },
    };

    static readonly Dictionary<string, Type> Prefabs = new Dictionary<string, Type>
    {
        { "buildings/Prefab/Air_Defense", typeof(SAir_Defense) }, { "buildings/Prefab/Alliance_Castle", typeof(SAlliance_Castle) },
        { "buildings/Prefab/Archer_Tower", typeof(SArcher_Tower) }, { "buildings/Prefab/Barrack", typeof(SBarrack) },
        { "buildings/Prefab/Bow", typeof(SBow) }, { "buildings/Prefab/Cannon", typeof(SCannon) },
        { "buildings/Prefab/Communications_mast", typeof(CommunicationsMast) }, { "buildings/Prefab/Elixir_Pump", typeof(SElixir_Pump) },
        { "buildings/Prefab/Elixir_Storage", typeof(SElixir_Storage) }, { "buildings/Prefab/Goblin_hut", typeof(GoblinHut) },
        { "buildings/Prefab/Goblin_main_building", typeof(STown_Hall) }, { "buildings/Prefab/Gold_Mine", typeof(SGold_Mine) },
        { "buildings/Prefab/Gold_Storage", typeof(SGold_Storage) }, { "buildings/Prefab/Laboratory", typeof(SLaboratory) },
        { "buildings/Prefab/Mortar", typeof(SMortar) }, { "buildings/Prefab/Spell_Forge", typeof(SSpell_Forge) },
        { "buildings/Prefab/Tesla_Tower", typeof(STesla_Tower) }, { "buildings/Prefab/Town_Hall", typeof(STown_Hall) },
        { "buildings/Prefab/Troop_Housing", typeof(STroop_Housing) }, { "buildings/Prefab/Wall", typeof(Wall) },
        { "buildings/Prefab/Wizard_Tower", typeof(SWizard_Tower) }, { "buildings/Prefab/Worker_Building", typeof(SWorker_Building) },
        { "characters/Union", typeof(SFUnion) }, { "characters/archer", typeof(SFArcher) }, { "characters/balloon", typeof(SFBalloon) },
        { "characters/barbarian", typeof(SFBarbarian) }, { "characters/die", typeof(SFCharacterDie) }, { "characters/dragon", typeof(SFDragon) },
        { "characters/giant", typeof(SFGiant) }, { "characters/goblin", typeof(SFGoblin) }, { "characters/healer", typeof(SFHealer) },
        { "characters/pekka", typeof(SFPekka) }, { "characters/wallBreaker", typeof(SFWallBreaker) }, { "characters/wizard", typeof(SFWizard) },
        { "characters/worker", typeof(SFWorker) },
        { "fight/EffectBalloon", typeof(EffectBalloon) }, { "fight/EffectDragon_hit", typeof(EffectDragon_hit) },
        { "fight/EffectZhuangji", typeof(EffectZhuangji) }, { "fight/Explosion_1", typeof(EffectExplosion_1) },
        { "fight/Explosion_2", typeof(MovieClipBehaviour) }, { "fight/LighningStorm_area_effect", typeof(EffectBase) },
        { "fight/LighningStorm_bottleDrop", typeof(EffectBase) }, { "fight/HealingWave_bottleDrop", typeof(EffectBase) },
        { "fight/Jump_bottleDrop", typeof(EffectBase) },
        { "fight/Smoke_s1", typeof(EffectSmoke_s1) }, { "fight/Smoke_s3", typeof(EffectSmoke_s3) }, { "fight/Smoke_s4", typeof(EffectSmoke_s4) },
        { "fight/bullet", typeof(FBullet) }, { "fight/healer_rings", typeof(EffectHealer_rings) }, { "fight/hit", typeof(EffectHit) },
        { "fight/magic", typeof(FMagic) }, { "obstacies/Prefab/TombStone", typeof(STombStone) },
        { "ui/Prefab/RangePanel", typeof(RangePanel) }, { "ui/prefab/Drift", typeof(Drift) }, { "ui/prefab/Edge", typeof(EdgeObj) },
        { "ui/prefab/Fence_const", typeof(FenceConst) },
    };

    /// <summary>Builds the scene: the objects that the game's scene holds, with every panel under the UI root.</summary>
    public static void Build()
    {
        foreach (KeyValuePair<string, Type> p in Prefabs)
        {
            KeyValuePair<string, Type> e = p;
            Engine.RegisterPrefab(e.Key, () => MakePrefab(e.Key, e.Value));
        }
        foreach (string name in new[] { "fight/Haste_rangeRing", "fight/HealingWave_rangeRing", "fight/Jump_rangeRing",
            "fight/LighningStorm_rangeRing" })
        {
            string n = name;
            Engine.RegisterPrefab(n, () => new GameObject(n.Substring(n.LastIndexOf('/') + 1)));
        }
        // the guide's pointing arrow, a panel of its own
        Engine.RegisterPrefab("ui/prefab/Twpos", () => { GameObject go = new GameObject("Twpos"); go.AddComponent<UIPanel>(); return go; });
        Engine.PrefabResolver = ResolvePrefab;

        SCfg cfg = Add<SCfg>(new GameObject("SCfg"));
        cfg.mainCamera.gameObject.AddComponent<Camera>().orthographicSize = 333;   // one screen pixel, one map unit
        cfg.mainCamera.gameObject.AddComponent<AudioSource>();
        cfg.emptyObj.transform.parent = cfg.town.transform;
        // The map lies in the ground plane (x, z): the town and battle frames are turned 90 degrees
        // about x, and the main camera looks down at the map's centre from inside the town frame.
        cfg.town.transform.localEulerAngles = new Vector3(90, 0, 0);
        cfg.battle.transform.localEulerAngles = new Vector3(90, 0, 0);
        cfg.mainCamera.transform.parent = cfg.town.transform;
        cfg.mainCamera.transform.localEulerAngles = Vector3.zero;
        cfg.mainCamera.transform.localPosition = new Vector3(0, -63, -50);
        Add<AstarPath>(new GameObject("AstarPath"));
        Add<TaklingData>(new GameObject("TaklingData"));
        Add<MyUIDragObject>(new GameObject("MyUIDragObject"));
        foreach (Type t in new[] { typeof(ChannelNduoa), typeof(ChannelUCAnd), typeof(Channel91And), typeof(Channel91Ios),
            typeof(Channel25PP), typeof(ChannelMI), typeof(ChannelDownjoy), typeof(ChannelIapppay), typeof(ChannelGfanAnd) })
        {
            Add(new GameObject(t.Name), t);
        }

        UiRoot = new GameObject("UIRoot");
        Add<UIRootCameraScroll>(UiRoot).scrollCamera.gameObject.AddComponent<UIDraggableCamera>();
        NPanelManager manager = Add<NPanelManager>(new GameObject("NPanelManager"));
        manager.panelPath = "panels/";
        foreach (Type t in typeof(NAbsPanel).Assembly.GetTypes()
            .Where(t => typeof(NAbsPanel).IsAssignableFrom(t) && !t.IsAbstract && !(t.Name.StartsWith("UIC") && char.IsUpper(t.Name[3])))   // UICxxx: sub-views, UICreateSpell: a panel
            .OrderBy(t => t.Name))
        {
            string name = t == typeof(UIPLoading) ? "PanelLoading" : t == typeof(UIPSet) ? "Panel_Set" : t.Name;
            GameObject go = new GameObject(name);
            go.transform.parent = manager.uiPanelRoot;
            go.SetActive(false);
            Add(go, t);
        }
        GameObject cloud = new GameObject("UIPCloud");
        cloud.transform.parent = manager.uiPanelRoot;
        cloud.SetActive(false);
        Add<UIPCloud>(cloud);
        // the campaign cards the attack map lists, one a level, each with its three stars
        for (int i = 0; i < 20; i++)
        {
            GameObject card = new GameObject(i.ToString("000"));
            card.transform.parent = UIPAttackMap.self.pveBtnBoxObj.transform;
            CellSiglePlayer csp = Add<CellSiglePlayer>(card);
            for (int s = 0; s < 3; s++)
            {
                GameObject star = new GameObject(s.ToString("000"));
                star.transform.parent = csp.starGroup.transform;
                star.AddComponent<UISprite>();
            }
        }
        // the box the bottom bar's action buttons go in
        new GameObject("Btn_Box").transform.parent = UIMainBotAnchor.self.botOffsetObj.transform;
        Main main = Add<Main>(new GameObject("Main"));
        main.mode = GLVar.Mode.normal;
        main.isGetFPS = true;       // the frame rate that battle deployment checks
    }

    static GameObject ResolvePrefab(string path)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        if (path.StartsWith("obstacies/Prefab/")) return MakePrefab(path, typeof(SObstacle));
        if (path.StartsWith("decos/Prefab/")) return MakePrefab(path, typeof(SDeco));
        if (path.StartsWith("traps/Prefab/")) return MakePrefab(path, typeof(STrap));
        if (path.StartsWith("buildings/Collect ")) return new GameObject(name);   // the collect burst: art only
        if (path.StartsWith("ui/prefab/")) return MakePrefab(path, typeof(SFCharacter).Assembly.GetType("SF" + char.ToUpper(name[0]) + name.Substring(1)) ?? typeof(SFBarbarian));
        return null;
    }

    static GameObject MakePrefab(string path, Type component)
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        GameObject go = new GameObject(name);
        if (component != typeof(MovieClipBehaviour) && (typeof(EffectBase).IsAssignableFrom(component) || component == typeof(FenceConst)
            || component == typeof(SFCharacterDie)))
        {
            go.AddComponent<MovieClipBehaviour>();
        }
        if (typeof(SFCharacter).IsAssignableFrom(component))
        {
            go.AddComponent<Reposition>();
            go.AddComponent<SAIPath>();
        }
        Component c = Add(go, component);
        SMapUnit unit = c as SMapUnit;
        if (unit != null)
        {
            unit.tiled._num = Footprint(path, name);
            // inspector values: every unit takes taps; all but obstacles can be dragged
            unit.isClick = true;
            unit.isDrag = !(unit is SObstacle);
            GameObject sprite = new GameObject("mainSprite");
            sprite.transform.parent = unit.mainPanel.transform;
            if (unit is Wall)
            {
                // a wall is a sprite, with the joints to its neighbours
                sprite.AddComponent<UISprite>();
                Add(go, typeof(WallScript));
            }
            else sprite.AddComponent<MovieClipBehaviour>();
            GameObject bar = new GameObject("Foreground");
            bar.transform.parent = unit.slider.transform;
            bar.AddComponent<UISprite>();
            // the points half a tile round the footprint that troops walk to (FPublic.getArrivePoint);
            // a unit stands at the middle of its footprint
            int n = unit.tiled._num;
            for (int i = 0; i < n; i++)
            {
                foreach (Vector2 p in new[] { new Vector2(i + 0.5f, -0.5f), new Vector2(i + 0.5f, n + 0.5f), new Vector2(-0.5f, i + 0.5f), new Vector2(n + 0.5f, i + 0.5f) })
                {
                    GameObject point = new GameObject("point");
                    point.transform.parent = unit.areaPanel.transform;
                    point.transform.localPosition = STown.getByXy(p.x - n / 2f, p.y - n / 2f);
                }
            }
        }
        FenceConst fence = c as FenceConst;
        if (fence != null)
        {
            GameObject clip = new GameObject("_movieClip");
            clip.transform.parent = go.transform;
            fence._movieClip = clip.AddComponent<MovieClipBehaviour>();
            for (int i = 0; i < 4; i++)
            {
                GameObject point = new GameObject("point" + i);
                point.transform.parent = fence.points.transform;
                point.transform.localPosition = new Vector3(i % 2 == 0 ? -40 : 40, i < 2 ? -20 : 20, 0);
            }
        }
        STroop_Housing camp = c as STroop_Housing;
        if (camp != null)
        {
            for (int i = 0; i < 4; i++)
            {
                new GameObject("point" + i).transform.parent = camp.standingPanel.transform;
            }
        }
        return go;
    }

    /// <summary>Footprint (tiles a side) of a map unit: the width in its table of the row its prefab is named after.</summary>
    static int Footprint(string path, string name)
    {
        if (path.StartsWith("buildings/"))
        {
            System.Collections.ArrayList rows = data.DBuildings.getByName(name);
            return rows.Count > 0 ? ((Database.Building)rows[0]).Width : 3;
        }
        if (path.StartsWith("obstacies/")) return data.DObstacles.getByName(name).Width;
        if (path.StartsWith("decos/")) return data.DDecos.getAll().Cast<Database.Deco>().First(d => d.Name == name).Width;
        return data.DTraps.getAll().Cast<Database.Trap>().First(t => t.Name == name).Width;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        return (T)Add(go, typeof(T));
    }

    /// <summary>Adds a component with its scene data: each empty inspector field gets a blank child named after it.</summary>
    public static Component Add(GameObject go, Type type)
    {
        bool active = go.activeSelf;
        go.SetActive(false);
        Component c = go.AddComponent(type);
        Wire(c, 0);
        SceneData(c);
        go.SetActive(active);
        return c;
    }

    static void Wire(Component c, int depth)
    {
        for (Type t = c.GetType(); t != null && t.Assembly == typeof(NAbsPanel).Assembly && t.Namespace == null; t = t.BaseType)
        {
            if (t == typeof(MonoBehaviour) || t == typeof(UIEventListener)) break;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (f.GetValue(c) != null || RuntimeFields.Contains(f.Name)) continue;
                Type ft = f.FieldType;
                Type template;
                if (ft == typeof(GameObject) && Templates.TryGetValue(t.Name + "." + f.Name, out template))
                {
                    // a template is a prefab asset: active, out of the scene, cloned by the code
                    string path = "templates/" + t.Name + "." + f.Name, name = f.Name;
                    Type kind = template;
                    Engine.RegisterPrefab(path, () => { GameObject g = new GameObject(name); Add(g, kind); return g; });
                    f.SetValue(c, Resources.Load(path));
                }
                else if (ft == typeof(GameObject))
                {
                    GameObject child = Child(c, f.Name);
                    if (Holders.TryGetValue(t.Name + "." + f.Name, out template))
                    {
                        Add(child, template);
                    }
                    if (Stars.ContainsKey(t.Name + "." + f.Name))
                    {
                        for (int i = 1; i <= 3; i++) Child(child.transform, "Sprite_" + i).AddComponent<UISprite>();
                    }
                    f.SetValue(c, child);
                }
                else if (ft == typeof(Transform))
                {
                    f.SetValue(c, Child(c, f.Name).transform);
                }
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && depth < 3
                    && !typeof(SFUnit).IsAssignableFrom(ft) && !typeof(NAbsPanel).IsAssignableFrom(ft))
                {
                    GameObject holder = Child(c, f.Name);
                    if (ft == typeof(ERole) || ft == typeof(SRole)) holder.AddComponent<MovieClipBehaviour>();
                    Component child = holder.AddComponent(ft);
                    Wire(child, depth + 1);
                    UISlider slider = child as UISlider;
                    if (slider != null) slider.foreground.gameObject.AddComponent<UISlicedSprite>();   // a slider's bar is a sprite
                    f.SetValue(c, child);
                }
                else if (ft == typeof(AnimationCurve))
                {
                    f.SetValue(c, AnimationCurve.Linear(0, 0, 1, 1));
                }
            }
        }
    }

    /// <summary>Scene data a blank cannot give: the tab groups, and tweens set in the inspector with their end call.</summary>
    static void SceneData(Component c)
    {
        if (c is UIBarrackTrain || c is UICreateSpell)
        {
            // the queue, its total time and the finish-now button sit in the top part the panel hides when idle
            Transform top = ((GameObject)c.GetType().GetField("topObj").GetValue(c)).transform;
            foreach (string f in new[] { "finishBtn", "trainTopGrid", "totalTime", "finishTrain", "totalTimeVal", "finishBtnLab" })
            {
                object v = c.GetType().GetField(f).GetValue(c);
                (v is GameObject ? ((GameObject)v).transform : ((Component)v).transform).parent = top;
            }
        }
        // a button's caption and a speaker's words sit in the object the code shows or hides
        UIPAnnouncement notice = c as UIPAnnouncement;
        if (notice != null)
        {
            notice.okBtnLab.transform.parent = notice.okBtnObj.transform;
            notice.cancelBtnLab.transform.parent = notice.cancelBtnObj.transform;
        }
        UIPAlert alert = c as UIPAlert;
        if (alert != null)
        {
            alert.btnSureLab.transform.parent = alert.alertBtnOkObj.transform;
            alert.btnCancelLab.transform.parent = alert.alertBtnCancelObj.transform;
        }
        UIPGuide guide = c as UIPGuide;
        if (guide != null)
        {
            guide.people1Label.transform.parent = guide.people1.transform;
            guide.people2Label.transform.parent = guide.people2.transform;
        }
        UITrHResearch lab = c as UITrHResearch;
        if (lab != null) lab.finishLab.transform.parent = lab.finishBtnObj.transform;   // the price on the finish-now button
        if (c is CellTroopResearch)
        {
            // a research cell is a button: it dims its press scale and sound when locked
            c.gameObject.AddComponent<UIButtonScale>();
            c.gameObject.AddComponent<UIButtonSound>();
        }
        UIBuiding building = c as UIBuiding;
        if (building != null)
        {
            // the lists the info view fills sit in its part, the list of what the next level unlocks in the upgrade part
            foreach (string f in new[] { "armyGrid", "ownGrid", "unlockGrid" })
            {
                FieldInfo grid = c.GetType().GetField(f);
                if (grid != null) ((GameObject)grid.GetValue(c)).transform.parent = (f == "unlockGrid" ? building.upgradeObj : building.infoObj).transform;
            }
        }
        CellUnLock unlock = c as CellUnLock;
        if (unlock != null)
        {
            // the cell's icon is a clip or a sprite, whichever the code turns on
            unlock.wpSWFOrSpr.AddComponent<MovieClipBehaviour>();
            unlock.wpSWFOrSpr.AddComponent<MeshRenderer>();
            unlock.wpSWFOrSpr.AddComponent<UISprite>();
        }
        UIPMyAnchor anchor = c as UIPMyAnchor;
        if (anchor != null)
        {
            GameObject strip = new GameObject("noteInfoStrip");             // the strip the notice label scrolls in
            strip.transform.parent = anchor.transform;
            anchor.scrollNoteInfoLab.transform.parent = strip.transform;
            TweenPosition tp = anchor.scrollNoteInfoLab.gameObject.AddComponent<TweenPosition>();
            tp.enabled = false;
            tp.eventReceiver = anchor.gameObject;
            tp.callWhenFinished = "exceFunWhenNoteInfoEnd";
        }
        foreach (KeyValuePair<string, string[]> g in Tabs)
        {
            string[] key = g.Key.Split('.');
            if (c.GetType().Name != key[0]) continue;
            GameObject group = key[1].Length == 0 ? c.gameObject : (GameObject)c.GetType().GetField(key[1]).GetValue(c);
            for (int i = 0; i < g.Value.Length; i++)
            {
                string[] tab = g.Value[i].Split(':');
                GameObject go = tab.Length > 1 ? (GameObject)c.GetType().GetField(tab[0]).GetValue(c) : new GameObject();
                go.name = "Checkbox_0" + i;
                go.transform.parent = group.transform;
                UITagBox box = go.AddComponent<UITagBox>();
                box.radioButtonRoot = group.transform;
                box.eventReceiver = c.gameObject;
                box.functionName = tab[tab.Length - 1];
            }
        }
    }

    static GameObject Child(Component c, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = c.transform;
        return child;
    }

    // ---------------------------------------------------------------- commands

    /// <summary>Runs one typed command; returns what it prints. "wait" is handled by the caller.</summary>
    public static string Command(string line)
    {
        string[] a = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        switch (a[0])
        {
            case "click":
                return Send(a, a.Length > 2 ? a[2] : "OnClick", null);
            case "press":
                // "press PATH down" ... "press PATH up" holds the touch across waits
                if (a.Length < 3 || a[2] == "down") Send(a, "OnPress", true);
                return a.Length < 3 || a[2] == "up" ? Send(a, "OnPress", false) : "";
            case "drag":
            {
                string[] xy = a.Length > 2 ? a[2].Split(' ') : new string[0];
                if (xy.Length < 2) return "usage: drag PATH X Y";
                // one touch: down, moved by (X, Y) screen pixels, up
                string r = Send(a, "OnPress", true);
                if (r.Length > 0) return r;
                Send(a, "OnDrag", new Vector2(float.Parse(xy[0]), float.Parse(xy[1])));
                return Send(a, "OnPress", false);
            }
            case "type":
            {
                GameObject go = Find(a.Length > 1 ? a[1] : "");
                UIInput input = go == null ? null : go.GetComponent<UIInput>();
                if (input == null) return "no input at " + (a.Length > 1 ? a[1] : "");
                input.text = a.Length > 2 ? a[2] : "";
                return "";
            }
            case "tap":
                return a.Length > 2 ? Tap(float.Parse(a[1]), float.Parse(a[2])) : "usage: tap X Y";
            case "show":
                return Show();
            default:
                return "unknown command: " + a[0];
        }
    }

    /// <summary>
    /// The object at a path from a scene root. As units of one kind share a name, a path may also
    /// start at a map unit: "selected/..." at the one picked last (GLVar.selectedUnit), "@X,Y/..." at
    /// the one on map tile X,Y.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] p = path.Split(new[] { '/' }, 2);
        SFUnit unit = null;
        if (p[0] == "selected") unit = GLVar.selectedUnit;
        else if (p[0].StartsWith("@"))
        {
            string[] xy = p[0].Substring(1).Split(',');
            int x, y;
            if (xy.Length != 2 || !int.TryParse(xy[0], out x) || !int.TryParse(xy[1], out y) || x < 0 || y < 0 || x > 39 || y > 39) return null;
            unit = GLVar.lattices[x, y];
        }
        else return Engine.FindPath(path);
        if (unit == null) return null;
        Transform t = p.Length == 1 ? unit.transform : unit.transform.Find(p[1]);
        return t == null ? null : t.gameObject;
    }

    static string Send(string[] a, string method, object arg)
    {
        GameObject go = Find(a.Length > 1 ? a[1] : "");
        if (go == null) return "no object at " + (a.Length > 1 ? a[1] : "");
        if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        return "";
    }

    /// <summary>A tap on map tile (x, y): the point under it becomes the camera's last hit, then the background is clicked.</summary>
    public static string Tap(float x, float y)
    {
        Transform e = SCfg.self.emptyObj.transform;
        e.localPosition = STown.getByXy(x, y) + new Vector3(0, 777, 0);
        RaycastHit hit = new RaycastHit();
        hit.point = e.position;
        MyMainCamera.lastHit = hit;
        SCfg.self.background.gameObject.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return "";
    }

    /// <summary>The active panels, each with the text of its active labels.</summary>
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        foreach (NAbsPanel p in NPanelManager.self.uiPanelRoot.GetComponentsInChildren<NAbsPanel>())
        {
            if (!p.gameObject.activeInHierarchy) continue;
            sb.Append("[").Append(p.name).Append("]\n");
            foreach (UILabel l in p.GetComponentsInChildren<UILabel>())
            {
                if (l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text))
                    sb.Append("  ").Append(l.name).Append(": ").Append(l.text).Append('\n');
            }
            foreach (KeyValuePair<string, string> s in Stars)
            {
                // a row of stars: how many the code lit
                string[] key = s.Key.Split('.');
                GameObject row = key[0] == p.GetType().Name ? (GameObject)p.GetType().GetField(key[1]).GetValue(p) : null;
                if (row != null && row.activeInHierarchy)
                    sb.Append("  ").Append(key[1]).Append(": ").Append(row.GetComponentsInChildren<UISprite>().Count(x => x.spriteName == s.Value))
                        .Append(" of 3 stars\n");
            }
        }
        SMapUnit u = GLVar.selectedUnit as SMapUnit;
        if (u != null)
        {
            // the map unit picked last, on its tile (a unit being placed shows where it would go)
            Vector2 at = STown.getByMapXy(u.poor(u.nowXY, u.InitXY).x, u.poor(u.nowXY, u.InitXY).y);
            sb.Append("[selected] ").Append(u.name).Append(" at ").Append((int)Math.Round(at.x)).Append(',')
                .Append((int)Math.Round(at.y)).Append(' ').Append(GLVar.state)
                .Append(GLVar.state == STown.State.add ? (u.IsPutDownState ? " free" : " blocked") : "").Append('\n');
        }
        return sb.ToString();
    }

    /// <summary>Runs frames for the given seconds of game time (real time is the caller's business).</summary>
    public static void Run(float seconds, float frame = 1f / 30)
    {
        for (float t = 0; t < seconds; t += frame) Engine.Frame(frame);
    }
}
