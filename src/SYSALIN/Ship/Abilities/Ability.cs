using System;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Localisation keys come from the runtime class name.
    /// </summary>
    public abstract class Ability
    {
        public readonly string displayNameFormat = "ability_{0}_name";
        /// <summary>
        /// This format is the same as the name format, so Description yields the name key built
        /// from the lowercase class name.
        /// </summary>
        public readonly string descriptionFormat = "ability_{0}_name";
        
        /// <summary>
        /// The display name of the ability.
        /// </summary>
        public virtual string DisplayName => string.Format(displayNameFormat, GetType().Name);

        /// <summary>
        /// The description of the ability.
        /// </summary>
        public virtual string Description => string.Format(descriptionFormat, GetType().Name.ToLower());

        /// <summary>
        /// The enable / disable state of the ability.
        /// Ability must be enabled to be usable.
        /// </summary>
        /// <param name="enable">If the ability should be enabled or disabled.</param>
        public virtual void SetEnabled(bool enable) { }
    }
}
