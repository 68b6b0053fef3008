using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The shield modules that exist, and switching one's shield off or on.
    /// </summary>
    public partial class ShieldModuleCell
    {
        private static readonly List<ShieldModuleCell> s_shields = new List<ShieldModuleCell>();

        /// <summary>
        /// Every shield module awake and not yet destroyed.
        /// </summary>
        public static ShieldModuleCell[] Shields { get; private set; } = new ShieldModuleCell[0];

        public override void Awake()
        {
            base.Awake();
            s_shields.Add(this);
            Shields = s_shields.ToArray();
        }

        public override void OnDestroy()
        {
            s_shields.Remove(this);
            Shields = s_shields.ToArray();
            base.OnDestroy();
        }

        public void SetActiveShield(bool active)
        {
            if (active)
            {
                TurnOn();
            }
            else
            {
                TurnOff();
            }
        }
    }
}
