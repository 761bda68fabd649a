using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Client agent interface to perform agent pathfinding.
    /// </summary>
    public interface IPathAgent
    {
        /// <summary>
        /// This is the offset of where the agent's "foot" is.  For example, an agent
        /// whose center is 10 units off the ground and is 10 units long would have this
        /// offset as (0, 10, 0) that needs to be added to their position to get called
        /// (0, 10, 0) by the Navigation system, whereas an agent whose center is on the
        /// ground and 1 unit high would need a (0, 0, 0) offset to be correctly located.
        /// </summary>
        Vector3 GetPathAgentFootPos();

        /// <summary>
        /// Called to inform the AI agent that a paths request was succeeded
        /// successfully.  The Navigation system calls the Request's
        /// HasSuccessfullyCompleted method to make the necessary judgements on how to
        /// handle the request's performance.
        /// </summary>
        void OnPathAgentRequestSucceeded(IPathRequestQuery request);

        /// <summary>
        /// Called to inform the AI that a paths request has failed.
        /// </summary>
        void OnPathAgentRequestFailed();
    }
}
