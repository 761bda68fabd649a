using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Defines the low-level interface for a path-enabled static (non-deformable)
    /// terrain, which includes methods for querying a static terrain, in addition to
    /// register / unregister support so the terrain can be notified of changes in
    /// moving objects.
    /// </summary>
    public interface IPathTerrain : Planning.IPlanningWorld
    {
        /// <summary>
        /// Returns the pathmap node index that contains a position.  Positions outside
        /// the terrain or on the outer edges return -1.
        /// </summary>
        int GetPathNodeIndex(Vector3 pos);

        /// <summary>
        /// Retrieves a world position defined at the center of the indicated pathmap
        /// cell.
        /// </summary>
        Vector3 GetPathNodePos(int index);

        /// <summary>
        /// For smoothing, a portal needs to be designated for each terrain.  A portal
        /// is a portal that connects the end of one terrain portal with the beginning
        /// of the next, and optionally through the intermediary cells between them,
        /// and each side of the portal is defined by a world (center of region) 
        /// position.  These are stored as a portal pair of the left and right ends.
        /// </summary>
        void ComputePortalsForPathSmoothing(Vector3[] roughPath,
                                            out Vector3[] aPortalLeftEndPts,
                                            out Vector3[] aPortalRightEndPts);

        /// <summary>
        /// Whether an input position off the terrain.  May return false if the position
        /// off center but still over the terrain.
        /// </summary>
        bool IsInBounds(Vector3 position);

        /// <summary>
        /// Whether an input position off the terrain.
        /// </summary>
        Vector3 GetValidPathFloorPos(Vector3 position);

        /// <summary>
        /// Returns the terrain height of the input position.  This changes when the
        /// terrain is deformable and sculpted, and is used to find the foot distance
        /// when pathing on a deformable terrain.
        /// </summary>
        float GetTerrainHeight(Vector3 position);
    }

}
