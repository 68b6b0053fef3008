using UnityEngine;

namespace SYSALIN.Ship.Shield
{
    /// <summary>
    /// The shield a shield module drives: how it is controlled (one dynamic shield, or a
    /// directional one that covers the selected directions), whether it is a plugin driven from
    /// elsewhere, whether it is on, and which directions are selected.
    /// </summary>
    public class ShieldComponent : MonoBehaviour
    {
        public enum ControllerType
        {
            DynamicShield,
            DirectionalShield
        }

        [SerializeField]
        public ControllerType ShieldControllerType;

        /// <summary>
        /// A plugin shield is set up and switched by what it is plugged into, not by its module.
        /// </summary>
        [SerializeField]
        public bool IsPlugin;

        public bool IsShieldOn;

        public bool ClockwiseSelected;
        public bool CounterClockwiseSelected;
        public bool ForwardSelected;

        /// <summary>
        /// Sets the shield up for its module: no direction selected yet.
        /// </summary>
        public void Initialize()
        {
            ClockwiseSelected = false;
            CounterClockwiseSelected = false;
            ForwardSelected = false;
        }
    }
}
