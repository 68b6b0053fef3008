/*
 * Gives CsObjectReference one property per ship module class, each returning GetObject for that
 * class. It also adds shipModuleType, which asks for a CellModule and reports its ShipModuleType.
 * Nothing is cached: every read of any property calls GetObject again, so callers that read the
 * same module several times may keep the result in a local.
 */
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// The first fitting object's module of each kind; null when it is not one.
    /// </summary>
    public partial class CsObjectReference
    {
        public BeginDockingModule asBeginDockingModule => GetObject<BeginDockingModule>();
        public CarryableStorageModule asCarryableStorageModule => GetObject<CarryableStorageModule>();
        public FPSStorageModule asFPSStorageModule => GetObject<FPSStorageModule>();
        public CarryableConsumingModule asCarryableConsumingModule => GetObject<CarryableConsumingModule>();
        public PhotonManipulatorModule asPhotonManipulatorModule => GetObject<PhotonManipulatorModule>();
        public ReactorModule asReactorModule => GetObject<ReactorModule>();
        public CoolingModule asCoolingModule => GetObject<CoolingModule>();
        public TurretModule asTurretModule => GetObject<TurretModule>();
        public GunTurretModule asGunTurretModule => GetObject<GunTurretModule>();
        public BlunderbussTurretModule asBlunderbussTurretModule => GetObject<BlunderbussTurretModule>();
        public FortressTurretModule asFortressTurretModule => GetObject<FortressTurretModule>();
        public RailgunTurretModule asRailgunTurretModule => GetObject<RailgunTurretModule>();

        /// <summary>
        /// The kind of the first fitting object's module; None without one.
        /// </summary>
        public ShipModuleType shipModuleType
        {
            get
            {
                // A null CellModule result maps to ShipModuleType.None, so callers can compare the
                // kind without checking for null first.
                var module = GetObject<CellModule>();
                return module != null ? module.ShipModuleType : ShipModuleType.None;
            }
        }
    }
}
