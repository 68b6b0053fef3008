namespace SYSALIN.Game.Scenarios
{
    /// <summary>
    /// Objective's completion rule as the quest generator picks it: whether every player or any one
    /// player has to achieve it.
    /// </summary>
    public partial class Objective
    {
        /// <summary>
        /// Set by QuestGeneratorUtils.CreateObjectiveLogic (ACHIEVE_ON_ALL or ACHIEVE_ON_ANY).
        /// </summary>
        public ObjectiveType type;
    }
}
