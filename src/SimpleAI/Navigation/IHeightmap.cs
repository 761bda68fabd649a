using UnityEngine;

namespace SimpleAI.Navigation
{
    /// <summary>
    /// Implementation-agnostic interface for obtaining terrain heights.
    /// </summary>
    public interface IHeightmap
    {        
        /// <summary>
        /// Returns the height of the heightmap at the x,z coordinates of the input
        /// position.
        /// </summary>
        float SampleHeight(Vector3 position);
    }

}
