using SYSALIN.Space;

namespace SYSALIN.Ship.Abilities
{
    /// <summary>
    /// Context that can be used to pass information on
    /// the secondary firing state of the SecondaryWeaponModule.
    /// </summary>
    public class SecondaryWeaponActionContext : AbilityContext
    {
        /// <summary>
        /// true when the secondary firing action starts and false when it stops.
        /// </summary>
        public bool isStarting;

        /// <summary>
        /// Whether or not the secondary weapon firing action is starting or stopping.
        /// </summary>
        public bool IsStarting
        {
            get => isStarting;
            set => isStarting = value;
        }

        /// <summary>
        /// Creates a secondary weapon action ability context.
        /// </summary>
        public static SecondaryWeaponActionContext Create(bool isStarting) =>
            new SecondaryWeaponActionContext {IsStarting = isStarting};
    }
}
