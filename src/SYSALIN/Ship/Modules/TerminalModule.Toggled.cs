using System;
using SYSALIN.Client.Ship.Modules.Mediators;

namespace SYSALIN.Ship.Modules
{
    public partial class TerminalModule
    {
        /// <summary>
        /// Raised with the terminal's mediator and whether the terminal was switched on or off.
        /// </summary>
        public Action<(TerminalModuleMediator, bool)> OnTerminalModuleToggled;
    }
}
