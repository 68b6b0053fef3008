/*
 * Hands its CentralShipComputerModule to ShipMap.Instance.Composite, once in Awake and again after
 * base.Start resolves the module.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public class CentralShipComputerMediator : AbstractModuleMediator<CentralShipComputerModule>
    {
        public override void Awake()
        {
            base.Awake();
            ShipMap.Instance.Composite = Module;
        }

        public override void Start()
        {
            base.Start();
            // base.Start has now taken Module from the registry or this object, so this overwrites
            // the value set in Awake.
            ShipMap.Instance.Composite = Module;
        }
    }
}
