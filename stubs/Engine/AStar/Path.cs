// Stands in for the A* Pathfinding Project 3.x path requests (Path, ABPath) and the Seeker
// component. A path is computed and its callback run on a later frame (see AstarPath.StartPath).
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        public List<Vector3> vectorPath;
        public bool error;
        public string errorLog = "";
        public OnPathDelegate callback;
        public PathCompleteState CompleteState = PathCompleteState.NotCalculated;

        public bool IsDone()
        {
            return CompleteState != PathCompleteState.NotCalculated;
        }

        public void Error()
        {
            error = true;
            CompleteState = PathCompleteState.Error;
        }

        public void Claim(object o) { }

        public void Release(object o) { }
    }

    /// <summary>A path from a start point to an end point. When the end cannot be reached, it ends on
    /// the reachable node nearest the end point (CompleteState Partial).</summary>
    public class ABPath : Path
    {
        public Vector3 originalStartPoint;
        public Vector3 originalEndPoint;
        public Vector3 startPoint;
        public Vector3 endPoint;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            ABPath p = new ABPath();
            p.originalStartPoint = p.startPoint = start;
            p.originalEndPoint = p.endPoint = end;
            p.callback = callback;
            return p;
        }
    }
}

/// <summary>Starts paths for one unit. Only its latest path is delivered, to the callback given to
/// StartPath and then to pathCallback.</summary>
public class Seeker : MonoBehaviour
{
    public OnPathDelegate pathCallback;
    private Pathfinding.Path current;
    private OnPathDelegate tmpPathCallback;

    public Pathfinding.Path StartPath(Vector3 start, Vector3 end)
    {
        return StartPath(start, end, null);
    }

    public Pathfinding.Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
    {
        return StartPath(Pathfinding.ABPath.Construct(start, end, null), callback);
    }

    public Pathfinding.Path StartPath(Pathfinding.Path p, OnPathDelegate callback = null)
    {
        if (current != null && !current.IsDone())
        {
            current.Error();
        }
        current = p;
        tmpPathCallback = callback;
        p.callback += OnPathComplete;
        AstarPath.StartPath(p);
        return p;
    }

    public bool IsDone()
    {
        return current == null || current.IsDone();
    }

    public Pathfinding.Path GetCurrentPath()
    {
        return current;
    }

    private void OnPathComplete(Pathfinding.Path p)
    {
        if (this == null || p != current)
        {
            return;
        }
        if (tmpPathCallback != null)
        {
            tmpPathCallback(p);
        }
        if (pathCallback != null)
        {
            pathCallback(p);
        }
    }
}
