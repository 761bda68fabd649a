// Stands in for the A* Pathfinding Project 3.x AstarPath component: holds the one grid graph of the
// village map (see GridGraph), rebuilds it on Scan() and UpdateGraphs(), and in its Update computes
// the paths started with StartPath since the last frame, then runs their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public AstarData astarData = new AstarData();
    private List<Path> queue = new List<Path>();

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
        if (active == null)
        {
            Debug.LogError("There is no AstarPath object in the scene");
            return;
        }
        active.queue.Add(p);
    }

    // Paths started during this frame's callbacks wait for the next frame.
    private void Update()
    {
        List<Path> due = queue;
        queue = new List<Path>();
        foreach (Path p in due)
        {
            if (!p.error)
            {
                ABPath ab = p as ABPath;
                if (ab != null)
                {
                    astarData.gridGraph.Search(ab);
                }
                else
                {
                    p.Error();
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
}
