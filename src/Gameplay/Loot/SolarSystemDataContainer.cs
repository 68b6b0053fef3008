using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Loot
{
    /// <summary>
    /// A solar system's data asset: the tag assets it carries (solar system tags among them).
    /// </summary>
    public class SolarSystemDataContainer : ScriptableObject
    {
        public List<ScriptableObject> scriptableTags = new List<ScriptableObject>();
    }
}
