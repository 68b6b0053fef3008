using System;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How the weapon's triggers are worked: how long the main trigger is held for a charged
    /// shot.
    /// </summary>
    public partial class CompositeWeapon
    {
        [Serializable]
        public class Trigger
        {
            /// <summary>
            /// Seconds the trigger is held for a fully charged shot.
            /// </summary>
            public float WeaponHoldTime;
        }

        [Serializable]
        public class TriggerInfo
        {
            public Trigger mainTrigger = new Trigger();
        }

        public TriggerInfo triggerInfo = new TriggerInfo();
    }
}
