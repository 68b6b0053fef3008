using System.Linq;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Network;
using SYSALIN.Ship.Repair;

namespace SYSALIN.Space
{
    /// <summary>
    /// What the ship's status lamps read: hull breaches, fire, crew access, parts awaiting repair,
    /// and the changes of its hit points and of its repair objects.
    /// </summary>
    public partial class PlayerControlledShip
    {
        /// <summary>
        /// Raised with a repair object of the ship whenever its repair state changes.
        /// </summary>
        public readonly Channel<RepairObject> onAnyRepairObjectStateChanged = new Channel<RepairObject>();

        private Channel<IDamageable, float> _onHitPointsChangedChannel;

        /// <summary>
        /// Raised with the ship and its new hit points whenever they change.
        /// </summary>
        public Channel<IDamageable, float> onHitPointsChanged
        {
            get
            {
                if (_onHitPointsChangedChannel == null)
                {
                    _onHitPointsChangedChannel = new Channel<IDamageable, float>(null);
                    OnHitPointsChanged += _onHitPointsChangedChannel.Publish;
                }
                return _onHitPointsChangedChannel;
            }
        }

        /// <summary>
        /// The hull breaches that are open.
        /// </summary>
        public int NbrAppliedBreachTiles => HullDamageController != null ? HullDamageController.ActiveBreachesAmount : 0;

        /// <summary>
        /// True while a fire burns aboard.
        /// </summary>
        public bool HasFire;

        /// <summary>
        /// False while the crew can't reach the ship's parts to repair them.
        /// </summary>
        public bool hasCrewAccess = true;

        /// <summary>
        /// How many of the ship's repair objects are broken.
        /// </summary>
        public int needsWarning => GetComponentsInChildren<RepairObject>().Count(r => r.IsBroken);
    }
}
