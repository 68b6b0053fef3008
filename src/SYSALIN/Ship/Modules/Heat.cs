using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The heat a module has taken in, kept per source (the sun, a fire...).
    /// </summary>
    public class Heat : MonoBehaviour
    {
        public readonly Dictionary<string, float> heatBySource = new Dictionary<string, float>();

        /// <summary>
        /// The heat from every source together.
        /// </summary>
        public float Total => heatBySource.Values.Sum();

        public void AddHeat(string source, float amount)
        {
            heatBySource.TryGetValue(source, out float current);
            heatBySource[source] = current + amount;
        }
    }
}
