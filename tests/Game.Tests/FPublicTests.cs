/*
 * Tests FPublic's target lookups for a mortar without a game scene. The constructor keeps the
 * scene's building table, battle and SBuilding.self, then setUp writes a one-row building table
 * and builds a new battle and a mortar building that reads it. Dispose puts all three back and
 * destroys every GameObject made through make. xUnit creates a new instance per test, so each test
 * starts from its own setUp; a test may call setUp again for an empty battle.
 */
using System;
using System.IO;
using System.Collections;
using Toolkit;
using UnityEngine;
using Xunit;

// Target search of a defence: a mortar (GID 14) reaching 10..100 map units (range / GLVar.ratioOfDis).
// The test swaps in its own battle and building table and puts the scene's back afterwards.
public class FPublicTests : IDisposable
{
    /// <summary>
    /// Field initialisers run before the constructor, so these hold the scene's values before setUp
    /// replaces them.
    /// </summary>
    readonly object oldBuildings = data.SystemDataEntity.dataMap["buildings"];
    readonly FBattle oldBattle;
    readonly SBuilding oldSelf = SBuilding.self;
    readonly ArrayList made = new ArrayList();
    SBuilding mortar;

    public FPublicTests()
    {
        // Creates SCfg when none exists, so the test also runs outside a loaded scene.
        if (SCfg.self == null) new GameObject("SCfg").AddComponent<SCfg>();
        oldBattle = SCfg.self.battle;
        setUp();
    }

    public void Dispose()
    {
        SCfg.self.battle = oldBattle;
        SBuilding.self = oldSelf;
        foreach (GameObject go in made) UnityEngine.Object.Destroy(go);
        data.SystemDataEntity.dataMap["buildings"] = oldBuildings;
        // Clear drops what DBuildings read from the test table, so the restored bytes are the ones
        // read next.
        data.DBuildings.Clear();
    }

    void setUp()
    {
        // The ranges are given in map units times GLVar.ratioOfDis, the raw unit the table holds.
        var mortarRow = new Database.Building { ID = 14000, GID = 14, Lvl = 1, GroundTargets = true,
            AttackRange = (int)(100 * GLVar.ratioOfDis) + 1, MinAttackRange = (int)(10 * GLVar.ratioOfDis) };
        var ms = new MemoryStream();
        // Serialised through B2Output, the same bytes form the game loads from dataMap.
        new Database.Buildings { datas = new ArrayList { mortarRow } }.writeObject(new B2Output(ms));
        data.SystemDataEntity.dataMap["buildings"] = ms.ToArray();
        data.DBuildings.Clear();

        SCfg.self.battle = make("FBattle").AddComponent<FBattle>();
        mortar = make("mortar").AddComponent<SBuilding>();
        // Ties the mortar to GID 14 level 1, the single row written above.
        mortar.stBuilding = new StBuilding { buildingId = 14, lvl = 1 };
        mortar.defense = SCfg.self.battle.defense;
    }

    GameObject make(string name)
    {
        var go = new GameObject(name);
        made.Add(go);
        return go;
    }

    SFCharacter troop(float x, bool dead = false)
    {
        var c = make("troop").AddComponent<SFBarbarian>();
        c.mAttr = new SubCharacter { data = new Database.Character { Hitpoints = 10 } };
        c.offense = SCfg.self.battle.offense;
        c.transform.localPosition = new Vector3(x, 0, 0);
        c.isDead = dead;
        // The lookups scan offense.runCharacters, so each troop must be added to it.
        SCfg.self.battle.offense.runCharacters.Add(c);
        return c;
    }

    [Fact]
    public void NearestUnit2KeepsToTheRangeOnlyWhenAsked()
    {
        var tooClose = troop(5);
        var inRange = troop(60);
        troop(150);
        // The troop at 5 lies inside the minimum range: it is nearest when range is ignored, while
        // 60 is nearest within 10 to 100.
        Assert.Same(tooClose, FPublic.getNearestUnit2(mortar, false));
        Assert.Same(inRange, FPublic.getNearestUnit2(mortar, true));

        // A new battle with no troops; the earlier objects stay in made and are destroyed by
        // Dispose.
        setUp();
        var far = troop(150);
        // The only troop, at 150, is beyond the range, so a range-bound search finds nothing.
        Assert.Null(FPublic.getNearestUnit2(mortar, true));
        Assert.Same(far, FPublic.getNearestUnit2(mortar, false));
    }

    [Fact]
    public void UnitsInScan2AreTheLivingEnemiesAroundTheCentre()
    {
        var centre = troop(60);
        var near = troop(70);
        troop(65, true);
        troop(90);
        // Around the troop at 60 with radius 15: the centre and 70 are found, 65 is dead and 90 is
        // 30 away.
        var found = FPublic.getUnitsInScan2(centre, mortar, 15);
        Assert.Equal(new object[] { centre, near }, found.ToArray());
    }
}
