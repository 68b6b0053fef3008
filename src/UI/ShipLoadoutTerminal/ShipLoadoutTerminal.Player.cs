using System.Collections.Generic;
using Client.Player.Interactions;
using ResourceAssets;

namespace UI.ShipLoadoutTerminal
{
    public partial class ShipLoadoutTerminal
    {
        /// <summary>
        /// Lists the loadouts received, showing the ship listed now.
        /// </summary>
        public void SetLoadouts(List<ShipLoadoutDataDef> loadouts)
        {
            loadoutList.SetIgnoreRankRequirements(ignoringRankReqs);
            loadoutList.SetLoadouts(loadouts, loadoutList.ShipListed);
        }

        /// <summary>
        /// The player's interaction context changed: the loadouts of the listed ship are shown again.
        /// </summary>
        public void ContextInfoChanged(ContextInfo context)
        {
            if (loadoutList.availableLoadouts != null)
                loadoutList.RefreshLoadouts();
        }

        /// <summary>
        /// The player signed out: the terminal stops listening to their managers and hides.
        /// </summary>
        public void OnLogout()
        {
            var termProvider = GetComponent<TerminalAccessProvider>();
            if (termProvider != null)
            {
                termProvider.PlayerClusterManager.PlayerInteractions.OnContextChange -= ContextInfoChanged;
                termProvider.PlayerClusterManager.OnLogout -= OnLogout;
            }
            OnLeaveUI();
        }
    }
}
