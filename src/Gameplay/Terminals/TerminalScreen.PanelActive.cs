namespace Gameplay.Terminals
{
    public partial class TerminalScreen
    {
        private SYSALIN.HubEvent<bool> _panelActive;

        /// <summary>
        /// Raised with the panel's new state each time it is shown or hidden
        /// (OnPanelActivationChanged as a subscribable event).
        /// </summary>
        public SYSALIN.HubEvent<bool> PanelActive
        {
            get
            {
                if (_panelActive == null)
                {
                    _panelActive = new SYSALIN.HubEvent<bool>();
                    OnPanelActivationChanged += _panelActive.Publish;
                }
                return _panelActive;
            }
        }

        /// <summary>
        /// Leaves the terminal this screen shows: the screen shows no terminal.
        /// </summary>
        public void SwitchToNone()
        {
            CurrentTerminal = null;
        }

        /// <summary>
        /// Hides the panel.
        /// </summary>
        public void DeActivate()
        {
            SetPanelActive(false);
        }
    }
}
