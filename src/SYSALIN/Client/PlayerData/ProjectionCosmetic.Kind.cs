namespace SYSALIN.Client.PlayerData
{
    public partial class ProjectionCosmetic
    {
        /// <summary>
        /// The kind of projection, which the lobby's voice icon takes as its class.
        /// </summary>
        public ProjectionCosmeticKind ProjectionCosmeticType;

        public string ProjectionCosmeticTypeString => ProjectionCosmeticType.ToString();
    }

    /// <summary>
    /// The kinds of player projection.
    /// </summary>
    public enum ProjectionCosmeticKind
    {
        Default,
        Animated,
        Custom
    }
}
