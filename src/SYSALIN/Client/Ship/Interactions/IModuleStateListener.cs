/*
 * Initialize hands the implementer the CellModule it is set up for.
 */
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Ship.Interactions
{
    public interface IModuleStateListener
    {
        void Initialize(CellModule module);
    }
}
