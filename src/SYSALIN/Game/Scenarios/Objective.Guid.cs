using Gameplay.Quests;

namespace SYSALIN.Game.Scenarios
{
    public partial class Objective
    {
        /// <summary>
        /// The id of the objective's data asset in the form quest messages carry it; unassigned
        /// without an asset.
        /// </summary>
        public AssetGUID Guid => AssetGUID.From(Asset != null ? Asset.assetGuid : default);
    }
}
