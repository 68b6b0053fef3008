namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A kind of quest, with the item that calls the crew to it.
    /// </summary>
    public class QuestCategory
    {
        public CrewableItemDefinition CallToAction;
    }
}
