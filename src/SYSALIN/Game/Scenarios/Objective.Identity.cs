namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// The objective's asset id as text; empty without an asset.
        /// </summary>
        string IScenario.Guid => Asset != null ? Asset.assetGuid.ToString() : string.Empty;
    }
}
