/*
 * Collects the spacecraft's turrets at Start; TargetSelector treats an owner carrying this
 * component as a stationary defense that keeps its current target.
 */
using SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets;
using SYSALIN.Space;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public class StationaryController : NpcController<SpaceCraft>
    {
        public TargetSelector _targetSelector;
        public bool _hasShootingController;
        public Turret[] turrets;

        public override void Start()
        {
            base.Start();
            this.turrets = this.SpaceObject.GetControllers<Ship.Modules.Weapons.SpacecraftTurrets.Turret>();
        }

        public bool HasActiveTurrets()
        {
            // Returns true whatever turrets holds.
            return true;
        }
    }
}
