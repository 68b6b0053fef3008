namespace UI.Core
{
    public partial class RankDisplayVE
    {
        /// <summary>
        /// Shows the step's rank; a step that animates its rank plays the rank animation.
        /// </summary>
        public void Apply(XpSliderData state)
        {
            EnableInClassList(ANIM_STATE, state.AnimateRank);
            if (state.AnimateRank)
            {
                Show(state.Rank, false, true);
                currentRank = state.Rank;
            }
            else
            {
                Rank = state.Rank;
            }
        }
    }
}
