namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// The objective's key within its scenario, as preview contexts are keyed by.
        /// </summary>
        public int id;
    }
}
