using SYSALIN.Client.Ship.Modules.Mediators;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    public partial class TerminalModule
    {
        /// <summary>
        /// Ends the work at this terminal: each of its mediators that is open closes.
        /// </summary>
        public void LeaveTerminal()
        {
            foreach (TerminalModuleMediator mediator in UnityEngine.Object.FindObjectsByType<TerminalModuleMediator>(FindObjectsSortMode.None))
            {
                if (mediator.Module == this)
                {
                    mediator.OnEndInteraction();
                }
            }
        }
    }
}
