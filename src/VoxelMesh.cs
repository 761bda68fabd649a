using UnityEngine;
using Pathfinding;

/** A polygon mesh build of multiple regions.
 * Polygon meshes are a combination of convex polygons.
 * \ingroup recastdata
 */
public struct VoxelMesh {
    /** These are the vertex positions (indices). */
    public Int3[] verts;
    
    /** The index indices for each polygon. */
    public int[] tris;
}
