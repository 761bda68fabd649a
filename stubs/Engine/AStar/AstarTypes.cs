// Stands in for the A* Pathfinding Project 3.x types that src/Pathfinding/Pathfinding.cs and
// src/VoxelMesh.cs name but no code calls.
namespace Pathfinding
{
    public class Node { }

    public abstract class NavGraph { }

    public struct Int3
    {
        public int x, y, z;
    }

    public class BBTree { }

    public class GraphUpdateObject { }

    public class GraphHitInfo { }

    public class AstarSerializer { }

    public class AstarData
    {
        public GridGraph gridGraph = new GridGraph();
    }
}
