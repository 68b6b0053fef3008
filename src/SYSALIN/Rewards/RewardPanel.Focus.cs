namespace SYSALIN.Rewards
{
    public partial class RewardPanel
    {
        /// <summary>
        /// Gives the panel the focus when it opens: the rewards grid takes it, on its first entry
        /// when it has any.
        /// </summary>
        public void susu_focus_this_panel_on_open()
        {
            if (rewardContainer == null)
                return;
            if (rewardContainer.ItemCount > 0)
                rewardContainer.FocusItem(0);
            else
                rewardContainer.Focus();
        }
    }
}
