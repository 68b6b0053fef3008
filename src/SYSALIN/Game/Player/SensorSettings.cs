using UnityEngine;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// A platform's sensors: passive and active, each on or off with a range and a capability.
    /// </summary>
    public class SensorSettings : MonoBehaviour
    {
        public bool PassiveOn;
        public float PassiveRange;
        public int PassiveCapability;
        public bool ActiveOn;
        public float ActiveRange;
        public int ActiveCapability;
    }
}
