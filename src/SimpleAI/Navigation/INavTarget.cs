using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Client interface to obtain the zero-height foot position of an Object.  This is
    /// generally the central position an Object is located on the ground.  For 
    /// example, a character standing on a rough terrain would have a certain height
    /// based on the current height of the terrain at its center, and this function 
    /// returns the center of the character at terrain height.
    /// </summary>
    public interface INavTarget
    {
        /// <summary>
        /// Returns the object's ground-level centre, with y at terrain height rather than at the
        /// transform's pivot. Paths aim at this point.
        /// </summary>
        Vector3 GetNavTargetPosition();
    }

}
