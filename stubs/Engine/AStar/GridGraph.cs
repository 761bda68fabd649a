// Stands in for the A* Pathfinding Project 3.x GridGraph, set up as the game's scene had it: one node
// per tile of the 40x40 village map (plus a walkable margin of MARGIN tiles around it), 8 neighbours,
// no corner cutting, and A* search.
//
// Occupied tiles come from GLVar.lattices, the map array that STown.addLattice/emptyLattice keep: a
// tile holding a live building, wall, obstacle or deco is blocked; traps, tombstones, dead units and
// the outer ring of buildings of 3x3 and more stay walkable. Tile (x, y) spans map coordinates
// [x, x+1) x [y, y+1); map point (u, v) lies at local `InitXY + STown.getByXy(u, v)` in the parent
// of the units that occupy the map (SMapUnit.init), and that parent's transform gives world points.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class GridGraph : NavGraph
    {
        public const int MAP = 40;
        public const int MARGIN = 3;
        public const int W = MAP + 2 * MARGIN;

        /// <summary>World length of a tile edge.</summary>
        public float nodeSize = 1f;

        private bool scanned;
        private bool[] walkable = new bool[W * W];
        // World point of map point (0, 0) and the world steps of one tile along u and v.
        private Vector3 origin, axisU, axisV;
        private float uu = 1f, uv = 0f, vv = 1f;
        private static GameObject probe;

        public void Scan()
        {
            scanned = true;
            ReadFrame();
            for (int i = 0; i < walkable.Length; i++)
            {
                walkable[i] = true;
            }
            SMapUnit[,] lattices = GLVar.lattices;
            if (lattices == null)
            {
                return;
            }
            for (int x = 0; x < MAP; x++)
            {
                for (int y = 0; y < MAP; y++)
                {
                    if (Blocks(lattices[x, y], x, y))
                    {
                        walkable[Index(x, y)] = false;
                    }
                }
            }
        }

        private static bool Blocks(SMapUnit u, int x, int y)
        {
            if (u == null || u.isDead || u is STrap || u is STombStone)
            {
                return false;
            }
            if (u is SBuilding && !(u is Wall) && u.tiled != null && u.tiled._num >= 3)
            {
                int mx = (int)u.mapXY.x, my = (int)u.mapXY.y, s = (int)u.tiled._num;
                return x > mx && y > my && x < mx + s - 1 && y < my + s - 1;
            }
            return true;
        }

        // The map frame: the parent of a unit on the map, else the battle field (the troops' parent,
        // where STown.getByMapXy2 reads map points 777 below local y = 0).
        private void ReadFrame()
        {
            Transform frame = null;
            Vector3 baseLocal = new Vector3(0f, 777f, 0f);
            SMapUnit[,] lattices = GLVar.lattices;
            for (int i = 0; lattices != null && frame == null && i < MAP * MAP; i++)
            {
                SMapUnit u = lattices[i / MAP, i % MAP];
                if (u != null && u.transform.parent != null)
                {
                    frame = u.transform.parent;
                    baseLocal = u.InitXY;
                }
            }
            if (frame == null && SCfg.self != null && SCfg.self.battle != null)
            {
                frame = SCfg.self.battle.transform;
            }
            origin = World(frame, baseLocal);
            axisU = World(frame, baseLocal + STown.getByXy(1f, 0f)) - origin;
            axisV = World(frame, baseLocal + STown.getByXy(0f, 1f)) - origin;
            uu = Dot(axisU, axisU);
            uv = Dot(axisU, axisV);
            vv = Dot(axisV, axisV);
            nodeSize = MathF.Sqrt(uu);
        }

        // World point of a local point of frame, read through a helper transform as the code itself
        // does (FBattle.allowDeploy).
        private static Vector3 World(Transform frame, Vector3 local)
        {
            if (frame == null)
            {
                return local;
            }
            if (probe == null)
            {
                probe = new GameObject();
                probe.name = "AstarPath probe";
            }
            probe.transform.parent = frame;
            probe.transform.localPosition = local;
            Vector3 w = probe.transform.position;
            probe.transform.parent = AstarPath.active != null ? AstarPath.active.transform : null;
            return w;
        }

        private static float Dot(Vector3 a, Vector3 b)
        {
            return a.x * b.x + a.y * b.y + a.z * b.z;
        }

        private static int Index(int x, int y)
        {
            return (x + MARGIN) + (y + MARGIN) * W;
        }

        // Map point of a world point (projected on the map plane).
        private void ToMap(Vector3 w, out float a, out float b)
        {
            Vector3 d = w - origin;
            float du = Dot(d, axisU), dv = Dot(d, axisV), det = uu * vv - uv * uv;
            if (MathF.Abs(det) < 1e-6f)
            {
                a = 0f;
                b = 0f;
                return;
            }
            a = (du * vv - dv * uv) / det;
            b = (dv * uu - du * uv) / det;
        }

        private Vector3 ToWorld(float a, float b)
        {
            return origin + axisU * a + axisV * b;
        }

        // World distance of a step (da, db) in map coordinates.
        private float Dist(float da, float db)
        {
            return MathF.Sqrt(MathF.Max(0f, da * da * uu + 2f * da * db * uv + db * db * vv));
        }

        private static int Clamp(int v)
        {
            return v < -MARGIN ? -MARGIN : (v > MAP + MARGIN - 1 ? MAP + MARGIN - 1 : v);
        }

        /// <summary>Fills p.vectorPath: the start point, the tile centres, the end point. When the
        /// end tile is blocked or walled off, the path ends on the reachable tile nearest the end.</summary>
        public void Search(ABPath p)
        {
            if (!scanned)
            {
                Scan();
            }
            float sa, sb, ea, eb;
            ToMap(p.originalStartPoint, out sa, out sb);
            ToMap(p.originalEndPoint, out ea, out eb);
            int start = Index(Clamp((int)MathF.Floor(sa)), Clamp((int)MathF.Floor(sb)));
            int goal = Index(Clamp((int)MathF.Floor(ea)), Clamp((int)MathF.Floor(eb)));
            if (!walkable[start])
            {
                // Starting inside a blocked tile: leave from the nearest walkable one.
                float best = float.MaxValue;
                for (int i = 0; i < walkable.Length; i++)
                {
                    float d = walkable[i] ? Dist(i % W - MARGIN + 0.5f - sa, i / W - MARGIN + 0.5f - sb) : float.MaxValue;
                    if (d < best)
                    {
                        best = d;
                        start = i;
                    }
                }
            }

            float[] g = new float[walkable.Length];
            int[] from = new int[walkable.Length];
            bool[] closed = new bool[walkable.Length];
            for (int i = 0; i < g.Length; i++)
            {
                g[i] = float.MaxValue;
            }
            // Indices are offset by MARGIN: node i has map centre (i % W - MARGIN + 0.5, i / W - MARGIN + 0.5).
            float gx = goal % W + 0.5f, gy = goal / W + 0.5f;
            float tx = ea + MARGIN, ty = eb + MARGIN;
            var open = new SortedSet<(float f, int n)>();
            g[start] = 0f;
            from[start] = -1;
            open.Add((Dist(start % W + 0.5f - gx, start / W + 0.5f - gy), start));
            int nearest = start;
            float nearestD = float.MaxValue;
            bool reached = false;
            while (open.Count > 0)
            {
                var top = open.Min;
                open.Remove(top);
                int n = top.n;
                if (closed[n])
                {
                    continue;
                }
                closed[n] = true;
                int x = n % W, y = n / W;
                float dn = Dist(x + 0.5f - tx, y + 0.5f - ty);
                if (dn < nearestD)
                {
                    nearestD = dn;
                    nearest = n;
                }
                if (n == goal)
                {
                    reached = true;
                    break;
                }
                for (int dx = -1; dx <= 1; dx++)
                {
                    for (int dy = -1; dy <= 1; dy++)
                    {
                        int nx = x + dx, ny = y + dy;
                        if ((dx == 0 && dy == 0) || nx < 0 || ny < 0 || nx >= W || ny >= W)
                        {
                            continue;
                        }
                        int m = nx + ny * W;
                        // No corner cutting: a diagonal step needs both side tiles free.
                        if (!walkable[m] || closed[m] || (dx != 0 && dy != 0 && (!walkable[nx + y * W] || !walkable[x + ny * W])))
                        {
                            continue;
                        }
                        float ng = g[n] + Dist(dx, dy);
                        if (ng < g[m])
                        {
                            g[m] = ng;
                            from[m] = n;
                            open.Add((ng + Dist(nx + 0.5f - gx, ny + 0.5f - gy), m));
                        }
                    }
                }
            }
            int end = reached ? goal : nearest;

            List<int> nodes = new List<int>();
            for (int n = end; n != -1; n = from[n])
            {
                nodes.Add(n);
            }
            nodes.Reverse();
            p.vectorPath = new List<Vector3>();
            p.vectorPath.Add(ClampOnNode(sa, sb, start));
            for (int i = 1; i < nodes.Count - 1; i++)
            {
                p.vectorPath.Add(ToWorld(nodes[i] % W - MARGIN + 0.5f, nodes[i] / W - MARGIN + 0.5f));
            }
            p.vectorPath.Add(ClampOnNode(ea, eb, end));
            p.startPoint = p.vectorPath[0];
            p.endPoint = p.vectorPath[p.vectorPath.Count - 1];
            p.CompleteState = reached ? PathCompleteState.Complete : PathCompleteState.Partial;
        }

        // The point of node n's tile nearest map point (a, b), in world space.
        private Vector3 ClampOnNode(float a, float b, int n)
        {
            float x = n % W - MARGIN, y = n / W - MARGIN;
            return ToWorld(MathF.Min(MathF.Max(a, x), x + 1f), MathF.Min(MathF.Max(b, y), y + 1f));
        }
    }
}
