using System;
using System.Collections.Generic;
using Gameplay.Utilities;

namespace Gameplay.SpacePlatforms
{
    public partial class MovingSpacePlatform
    {
        /// <summary>
        /// The platform's id, the same on every client: its network id.
        /// </summary>
        public int Id => PlatformNetworkId;

        /// <summary>
        /// How strained the platform is, 0 to 1 on average over its systems.
        /// </summary>
        [NonSerialized]
        public float AverageStress;

        /// <summary>
        /// The hazards that hold on the platform now.
        /// </summary>
        [NonSerialized]
        public List<HazardCondition> HazardConditions = new List<HazardCondition>();

        /// <summary>
        /// The systems that put modifiers on the platform.
        /// </summary>
        [NonSerialized]
        public List<IModifierSource> ModifierSources = new List<IModifierSource>();

        /// <summary>
        /// Raised when a hazard starts or stops holding on the platform.
        /// </summary>
        public event Action<HazardCondition, bool> OnHazardConditionChanged;

        public void RegisterModifierSource(IModifierSource source)
        {
            if (source != null && !ModifierSources.Contains(source))
            {
                ModifierSources.Add(source);
            }
        }

        public void SetHazardCondition(HazardCondition condition)
        {
            if (HazardConditions.Contains(condition))
            {
                return;
            }
            HazardConditions.Add(condition);
            OnHazardConditionChanged?.Invoke(condition, true);
        }

        public void RemoveHazardCondition(HazardCondition condition)
        {
            if (HazardConditions.Remove(condition))
            {
                OnHazardConditionChanged?.Invoke(condition, false);
            }
        }
    }
}
