namespace SYSALIN.Space
{
    /// <summary>
    /// Simulation event that sets a wreck's amount of one resource kind.
    /// </summary>
    public class ResourceSet : Simulation.Event
    {
        public int WreckId;
        public int Kind;
        public int Amount;

        public void Setup(int wreckId, int kind, int amount)
        {
            WreckId = wreckId;
            Kind = kind;
            Amount = amount;
        }

        public override void Execute()
        {
            Simulation.SetResource(WreckId, Kind, Amount);
        }
    }
}
