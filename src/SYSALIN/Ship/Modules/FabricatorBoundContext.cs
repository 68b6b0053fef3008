using Gameplay.Factory;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The terminal a fabricator is operated from and the factory logic that makes its items.
    /// </summary>
    public class FabricatorBoundContext
    {
        public TerminalModule Terminal;
        public CarryableFactoryLogic Factory;
    }
}
