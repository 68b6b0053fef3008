using System;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// Ship-wide events relayed to whoever listens: a module mediator announcing itself when it is
    /// enabled.
    /// </summary>
    public static class GlobalShipRelayEvents
    {
        public static Action<IShipModuleMediator> OnReceivedModule;
    }
}
