namespace UI.Ping
{
    public partial class PingDefinition
    {
        /// <summary>
        /// Whether the targets of this ping are listed with the time they were created.
        /// </summary>
        public bool TargetCreationTime;

        /// <summary>
        /// The ping component made for this definition while the ping menu shows it.
        /// </summary>
        [System.NonSerialized] public PingComponent PingComponent;
    }
}
