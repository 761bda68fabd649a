using UnityEngine;

/** Tile, cell and polygon mesh data structures. 
 * \ingroup recastdata */
public struct VoxelContour {
    
    /** Simplified contour of vertices describing this contour */
    public int nverts;
    /// <summary>
    /// Recast stores four ints per vertex here, so nverts, not verts.Length, gives the vertex
    /// count.
    /// </summary>
    public int[] verts;
    
    /** Raw contour of vertices describing this contour */
    public int[] rverts;
    
    /** Region this contour belongs to */
    public int reg;
    
    /** Area/surface ID this region is part of */
    public int area;
}
