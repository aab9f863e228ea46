// Stand-in for Unity's UnityEngine.Application: where saves go.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>The running application.</summary>
    public static class Application
    {
        internal static string dataPath;

        /// <summary>A folder that outlives the run (created on first use); EngineHost may set it.</summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SwipeFighter");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
        }
    }
}
