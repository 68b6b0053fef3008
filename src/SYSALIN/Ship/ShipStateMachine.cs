using Gameplay.Damage;
using UnityEngine;

namespace SYSALIN.Ship
{
    /// <summary>
    /// Ship-wide values that the ship's systems share; the damage type of hits the ship deals
    /// itself, such as a hull breach opening.
    /// </summary>
    public static class ShipStateMachine
    {
        private static DamageType damageTypeStatic;

        public static DamageType DamageTypeStatic
        {
            get
            {
                if (damageTypeStatic == null)
                {
                    damageTypeStatic = ScriptableObject.CreateInstance<DamageType>();
                    damageTypeStatic.name = "Static";
                }
                return damageTypeStatic;
            }
        }
    }
}
