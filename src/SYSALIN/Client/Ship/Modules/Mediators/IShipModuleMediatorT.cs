using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Ship.Modules.Mediators
{
    /// <summary>
    /// A mediator that knows the exact kind of module it wraps.
    /// </summary>
    public interface IShipModuleMediator<T> where T : CellModule
    {
        T Module { get; }
    }
}
