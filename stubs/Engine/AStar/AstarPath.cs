// Stands in for the A* Pathfinding Project 3.x AstarPath component: holds the one grid graph of the
// village map (see GridGraph), rebuilds it on Scan() and UpdateGraphs(), and computes each path
// started with StartPath on the next engine frame, then runs its callback.
using System;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public AstarData astarData = new AstarData();

    public AstarPath()
    {
        active = this;
    }

    private void Awake()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    public void Scan()
    {
        astarData.gridGraph.Scan();
    }

    /// <summary>Rereads the whole map: it is small, so the bounds are not needed.</summary>
    public void UpdateGraphs(Bounds bounds)
    {
        astarData.gridGraph.Scan();
    }

    public static void StartPath(Path p)
    {
        Engine.Post(delegate { Complete(p); });
    }

    private static void Complete(Path p)
    {
        if (!p.error)
        {
            ABPath ab = p as ABPath;
            if (active == null || ab == null)
            {
                p.Error();
                p.errorLog = "No AstarPath in the scene";
                Debug.LogError(p.errorLog);
            }
            else
            {
                active.astarData.gridGraph.Search(ab);
            }
        }
        if (p.callback != null)
        {
            try
            {
                p.callback(p);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
