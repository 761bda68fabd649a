using System;
using UnityEngine;

namespace Toolkit
{
    public class FileEx
    {
        /// <summary>
        /// The StreamingAssets folder ending in "/", so that callers append "pbs/...".
        /// </summary>
        public static string StreamingAssets()
        {
            return Application.streamingAssetsPath + "/";
        }
    }
}
