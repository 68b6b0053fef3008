namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// The fabricator started its upgrade to <see cref="Level"/>.
    /// </summary>
    public class FabricatorUpgradedFlowEvent : FlowEvent
    {
        public readonly int Level;

        public FabricatorUpgradedFlowEvent(int level)
        {
            Level = level;
        }
    }
}
