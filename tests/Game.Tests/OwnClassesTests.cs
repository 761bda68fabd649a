using System;
using System.Collections;
using UnityEngine;
using Xunit;

// A unit's path following (SAIPath over AIPath2, paths from the A* stand-in): it walks to an open
// point and stops within its end distance; a point walled in all round is reached only as near as
// the walls let it. The headless engine keeps the map in the x/y plane, so the unit measures on x, y.
// A unit's sprite (ERole): a single attack swing reports its end once (ground troops strike there),
// a looping one never does.
public class OwnClassesTests : IDisposable
{
    readonly SMapUnit[,] oldLattices = GLVar.lattices;
    readonly AstarPath oldAstar = AstarPath.active;
    readonly SBuilding oldSelf = SBuilding.self;
    readonly ArrayList made = new ArrayList();
    GameObject map;
    int arrived;

    public OwnClassesTests()
    {
        GLVar.lattices = new SMapUnit[40, 40];
        make("AstarPath").AddComponent<AstarPath>();
        // The map frame is the parent of the units on the map; a dead wall marks it and blocks nothing.
        map = make("map");
        wall(39, 39).isDead = true;
    }

    public void Dispose()
    {
        foreach (GameObject go in made) UnityEngine.Object.Destroy(go);
        Engine.Frame(0f);
        GLVar.lattices = oldLattices;
        AstarPath.active = oldAstar;
        SBuilding.self = oldSelf;
    }

    GameObject make(string name)
    {
        var go = new GameObject(name);
        made.Add(go);
        return go;
    }

    Wall wall(int x, int y)
    {
        GameObject go = make("wall");
        go.SetActive(false);
        go.transform.parent = map.transform;
        return (Wall)(GLVar.lattices[x, y] = go.AddComponent<Wall>());
    }

    // Sends a unit from map point `from` to map point `to`; returns where it stopped.
    Vector3 walk(Vector2 from, Vector2 to)
    {
        AstarPath.active.Scan();
        var path = make("troop").AddComponent<SAIPath>();
        path.transform.position = STown.getByXy(from.x, from.y);
        path.ignoreVector = new Vector3(1, 1, 0);
        path.speed = 200f;
        path.endReachedDistance = 5f;
        path.init(null, null, o => arrived++);
        path.startPathFinding(STown.getByXy(to.x, to.y));
        for (int i = 0; i < 300 && arrived == 0; i++) Engine.Frame(0.1f);
        return path.transform.position;
    }

    [Fact]
    public void UnitWalksToAnOpenPointAndStops()
    {
        Vector3 end = walk(new Vector2(10.5f, 10.5f), new Vector2(20.5f, 10.5f));
        Assert.Equal(1, arrived);
        Assert.True(Vector3.Distance(end, STown.getByXy(20.5f, 10.5f)) <= 5.01f);
    }

    [Fact]
    public void UnitStopsShortOfAWalledInPoint()
    {
        for (int x = 28; x <= 32; x++)
            for (int y = 28; y <= 32; y++)
                if (x == 28 || x == 32 || y == 28 || y == 32) wall(x, y);
        Vector3 end = walk(new Vector2(20.5f, 30.5f), new Vector2(30.5f, 30.5f));
        Assert.Equal(1, arrived);
        // Stopped outside the ring: more than one tile (34 units) from the walled-in point.
        Assert.True(Vector3.Distance(end, STown.getByXy(30.5f, 30.5f)) > 34f);
    }

    [Fact]
    public void SingleSwingReportsItsEndOnce()
    {
        int ends = 0;
        ERole role = make("role").AddComponent<ERole>();
        role.init("Barbarian", 2, null, () => ends++);
        role.attack(Utl.Direction.left, true);
        for (int i = 0; i < 30; i++) Engine.Frame(0.1f);
        Assert.Equal(0, ends);
        role.attack(Utl.Direction.left, false);
        for (int i = 0; i < 30; i++) Engine.Frame(0.1f);
        Assert.Equal(1, ends);
        Assert.Equal("RightAttack_2", role.GetComponent<MovieClipBehaviour>().movieClip.getSymbolName());
    }
}
