/*
 * A CellModule that exposes its serialized CarryableFactoryLogic reference through the read-only
 * FactoryLogic property.
 */
using Gameplay.Factory;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public class FactoryModule : CellModule
    {
        [SerializeField]
        public CarryableFactoryLogic factoryLogic;

        public CarryableFactoryLogic FactoryLogic => factoryLogic;
    }
}
