using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Client.Quests
{
    /// <summary>
    /// The quest logic assets of the game's database: objectives, missions, classifiers, read
    /// from the Resources folder that holds them.
    /// </summary>
    public static class DatabaseLogicLoader
    {
        /// <summary>
        /// The Resources folder of the logic assets.
        /// </summary>
        public const string LogicPath = "Logic";

        public static IEnumerable<T> GetScriptableObjectsByType<T>() where T : ScriptableObject
        {
            return Resources.LoadAll<T>(LogicPath);
        }
    }
}
