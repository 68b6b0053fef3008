using SYSALIN.Space;

namespace SYSALIN.Game.Player
{
    public partial class Player
    {
        [System.NonSerialized] public EventVariable<IDamageable> _health;
        public EventVariable<OrbitObject> _orbitObjectParent;

        /// <summary>
        /// What takes the player's damage and healing: the player itself unless set otherwise.
        /// </summary>
        public EventVariable<IDamageable> Health
        {
            get
            {
                if (_health == null)
                {
                    _health = new EventVariable<IDamageable>();
                    _health.SetNoNotify(this);
                }
                return _health;
            }
        }

        /// <summary>
        /// The orbit object the player is inside (its spatial parent); refreshed on each read.
        /// </summary>
        public EventVariable<OrbitObject> OrbitObjectParent
        {
            get
            {
                if (_orbitObjectParent == null)
                    _orbitObjectParent = new EventVariable<OrbitObject>();
                var parent = GetSpatialParent();
                if (_orbitObjectParent.Value != parent)
                    _orbitObjectParent.Value = parent;
                return _orbitObjectParent;
            }
        }

        public readonly DeviceInventory DeviceInventory = new DeviceInventory();
    }
}
