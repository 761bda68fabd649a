using UnityEngine;
using System.Collections.Generic;
using SimpleAI.Planning;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// An interface returned by PathsRequests, giving details on the progress of a
    /// paths request.  Once the request has completed, the request objects are
    /// destroyed and any references to them will be invalid, so the client agents need
    /// to save off all required results out of the request at the most current time
    /// indicated by the request.
    /// </summary>
    public interface IPathRequestQuery
    {
        /// <summary>
        /// The STATIC planning solution for a staged-planning request.  This must be
        /// called by clients AFTER a request is fulfilled to retrieve the GoalDomain
        /// and problem definition.  This is useful for occupying object / goal tickets
        /// on staged planning.
        /// </summary>
        LinkedList<Node> GetSolutionPath();

        /// <summary>
        /// Retrieves the path to a goal from the pathing request.  The PathRequest
        /// needs to be passed in so that client-specific details from clients other
        /// than the actual paths requester can be avoided.  This must be called AFTER
        /// the query has finished, and is made against the IPathTerrain that was used
        /// in the problem set.  Planning problems can be multiplexed between different
        /// terrains, so the current simulation terrain must be passed in to return a 
        /// correct solution path.  If a query returns null / empty vector, then a path
        /// could not be found.
        /// NOTE: This returns COPIES of every vector along the path, so can be modified
        /// as needed without effecting the original pathing graph itself.
        /// </summary>
        Vector3[] GetSolutionPath(IPathTerrain world);
        
        /// <summary>
        /// The starting position of the solution path.  This is equal to the point in
        /// the terrain where the agent's extent intersects with the terrain ground.
        /// </summary>
        Vector3 GetStartPos();
        
        /// <summary>
        /// The ending position of the solution path.  This is equal to the point in
        /// the terrain where the agent's extent intersects with the terrain ground.
        /// </summary>
        Vector3 GetGoalPos();
        
        /// <summary>
        /// The agent that made the pathing request.  When the request finishes, the
        /// agent is sent the OnPathRequestFinished call to couple the terrain with the
        /// client.  This is used for the finished agent to initiate its pathing
        /// locomotion to its early destination (walking down the path as the requester).
        /// </summary>
        IPathAgent GetPathAgent();
                
        /// <summary>
        /// Whether the request has completed (failure or success).  Always true for
        /// non-staged requests.
        /// </summary>
        bool HasCompleted();
        
        /// <summary>
        /// Whether the request has completed successfully.  Always true for non-staged
        /// requests.
        /// </summary>
        bool HasSuccessfullyCompleted();

        /// <summary>
        /// Whether the request has completed and failed.  Always false for non-staged
        /// requests.
        /// </summary>
        bool HasFailed();
    }
}
