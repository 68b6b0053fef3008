namespace Gameplay.Quests
{
    /// <summary>
    /// The endless quest as the astral map reads it: whether its current section is done, and
    /// whether a default section stands ready after it.
    /// </summary>
    public partial class EndlessQuest
    {
        public bool _completed => CurrentSection != null && CurrentSection.Complete;

        public bool _defaultCompletedSection => NextSection != null;

        /// <summary>
        /// Index of the solar system the quest's sections are generated in.
        /// </summary>
        public int SystemIndex => _systemIndex;
    }
}
