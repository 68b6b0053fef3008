using System;
using UnityEngine.UIElements;

namespace Gameplay.Terminals
{
    public partial class TerminalScreen
    {
        /// <summary>
        /// The modes a terminal's sign keeps display data for.
        /// </summary>
        public enum EMode
        {
            Destructible,
        }

        private Action<int> _tabChanged;
        private TabsRibbon _tabsHeard;

        /// <summary>
        /// Told the tab index each time a tab of the screen's panel is selected; setting it starts
        /// hearing the panel's tabs ribbon.
        /// </summary>
        public Action<int> RegisterForTabChanged
        {
            get => _tabChanged;
            set
            {
                _tabChanged = value;
                HearTabs();
            }
        }

        private void HearTabs()
        {
            TabsRibbon ribbon = uiDoc != null && uiDoc.rootVisualElement != null ? uiDoc.rootVisualElement.Q<TabsRibbon>() : null;
            if (ribbon == null || ribbon == _tabsHeard)
            {
                return;
            }

            if (_tabsHeard != null)
            {
                _tabsHeard.OnTabSelection -= RaiseTabChanged;
            }

            _tabsHeard = ribbon;
            ribbon.OnTabSelection += RaiseTabChanged;
        }

        private void RaiseTabChanged(int tab)
        {
            _tabChanged?.Invoke(tab);
        }

        /// <summary>
        /// Shows the power state of the sign this screen sits in (its current mode's display data).
        /// </summary>
        public void UpdateDisplay()
        {
            SignTerminal sign = GetComponentInParent<SignTerminal>();
            if (sign == null)
            {
                return;
            }

            OnPowerStateChange(sign.CurrentDisplay.PowerState == EPowerState.On);
        }
    }
}
