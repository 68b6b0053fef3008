using System;

namespace UI.MainHUD
{
    /// <summary>
    /// A HUD panel with a tempo its effects keep in step with, and an update raised each tick.
    /// </summary>
    public class PanelManager
    {
        public float panelTempo = 1f;

        public event Action evtUpdate;

        public void Update()
        {
            evtUpdate?.Invoke();
        }
    }
}
