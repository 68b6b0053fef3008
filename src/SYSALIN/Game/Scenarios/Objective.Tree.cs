namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// The objective this one is part of; none for a prime objective.
        /// </summary>
        public Objective ParentObjective;

        /// <summary>
        /// How deep the objective sits in the objective tree: 0 for a prime objective, one more for
        /// each parent above it.
        /// </summary>
        public int DepthInTree => ParentObjective == null ? 0 : ParentObjective.DepthInTree + 1;
    }
}
