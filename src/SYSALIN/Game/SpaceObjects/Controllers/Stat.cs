using System;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// A named stat of an NPC's level (damage and the like): its base value, with a notice on this
    /// client when the value changes.
    /// </summary>
    public partial class Stat
    {
        public string Name;
        public float BaseValue;

        public event Action<Stat> OnStatChangedLocal;

        /// <summary>
        /// Listeners of every change of the stat, local or from the network.
        /// </summary>
        public readonly UnityEngine.Events.UnityEvent<Stat> OnStatChanged = new UnityEngine.Events.UnityEvent<Stat>();

        public Stat(string name, float baseValue)
        {
            Name = name;
            BaseValue = baseValue;
        }

        public void SetBaseValue(float value)
        {
            if (BaseValue == value)
            {
                return;
            }
            BaseValue = value;
            OnStatChangedLocal?.Invoke(this);
            OnStatChanged.Invoke(this);
        }
    }
}
