namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// The name the objective is known by across the network: its data asset's name (empty
        /// without an asset), which conditions compare with an ObjectiveData's name.
        /// </summary>
        public string NetworkIdentifier => name;
    }
}
