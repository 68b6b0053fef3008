using UnityEngine;

namespace ResourceAssets
{
    /// <summary>
    /// A quest's scenario asset, looked up in the asset library by its file name.
    /// </summary>
    public class ScenarioScript : ScriptableObject
    {
        public string ScenarioFileName;
    }
}
