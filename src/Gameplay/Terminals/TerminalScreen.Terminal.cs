using System;
using UnityEngine.UIElements;

namespace Gameplay.Terminals
{
    public partial class TerminalScreen
    {
        /// <summary>
        /// The screens a terminal can switch its panel to.
        /// </summary>
        public enum EScreen
        {
            Cart,
            Checkout,
            Excavatory
        }

        /// <summary>
        /// The terminal whose data this screen shows.
        /// </summary>
        [NonSerialized] public Terminal CurrentTerminal;

        /// <summary>
        /// Raised with the sender index and the screen asked for.
        /// </summary>
        public event Action<int, EScreen> ScreenTriggered;

        public float HeaderProgress { get; private set; }

        private TerminalNetworkIdentity _terminalNetworkIdentity;

        /// <summary>
        /// Sends commands to the current terminal.
        /// </summary>
        public TerminalNetworkIdentity TerminalNetworkIdentity =>
            _terminalNetworkIdentity ??= new TerminalNetworkIdentity(() => CurrentTerminal);

        public void EmitScreenTriggered(int sender, EScreen screen)
        {
            ScreenTriggered?.Invoke(sender, screen);
        }

        /// <summary>
        /// The name filter the current terminal applies; empty when there is none.
        /// </summary>
        public string GetFilterText()
        {
            return CurrentTerminal?.FilterApplied ?? "";
        }

        /// <summary>
        /// Keeps the header progress and shows it on the panel's progress bar, if it has one.
        /// </summary>
        public void SetTerminalHeaderProgress(float progress)
        {
            HeaderProgress = progress;
            ProgressBar bar = uiDoc != null ? uiDoc.rootVisualElement.Q<ProgressBar>() : null;
            if (bar != null)
            {
                bar.value = progress;
            }
        }
    }
}
