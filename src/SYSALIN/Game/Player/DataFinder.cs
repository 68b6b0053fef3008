using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Finds the data of a player under a path of the scene: keeps, per finder, which key was
    /// loaded from which path.
    /// </summary>
    public class DataFinder : MonoBehaviour
    {
        public static DataFinder instance;

        public readonly Dictionary<string, string> loaded = new Dictionary<string, string>();

        public void Awake()
        {
            instance = this;
        }

        public static void Load(DataFinder finder, string key, string path)
        {
            finder.loaded[key] = path;
        }
    }
}
