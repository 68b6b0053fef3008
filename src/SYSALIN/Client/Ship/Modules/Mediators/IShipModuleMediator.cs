/*
 * Read-only access to the CellModule this mediator is tied to.
 */
using UnityEngine;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    public interface IShipModuleMediator
    {
        CellModule Module { get; }
    }
}
