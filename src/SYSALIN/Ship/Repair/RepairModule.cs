using SYSALIN.Space;

namespace SYSALIN.Ship.Repair
{
    /// <summary>
    /// A repairable part of a ship module; each change of its repair state is told to the ship it
    /// sits on.
    /// </summary>
    public class RepairModule : RepairObject
    {
        public PlayerControlledShip _ship;

        public void Awake()
        {
            _ship = GetComponentInParent<PlayerControlledShip>();
            Repaired += OnRepairStateChanged;
        }

        public void OnDestroy()
        {
            Repaired -= OnRepairStateChanged;
        }

        public void OnRepairStateChanged()
        {
            if (_ship != null)
            {
                _ship.onAnyRepairObjectStateChanged.Publish(this);
            }
        }
    }
}
