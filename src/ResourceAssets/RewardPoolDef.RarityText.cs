namespace ResourceAssets
{
    public partial class RewardPoolDef
    {
        /// <summary>Where the pool's items of each rarity are found, as players read it.</summary>
        public string CommonText = string.Empty;
        public string RareText = string.Empty;
        public string EpicText = string.Empty;
        public string LegendaryText = string.Empty;
    }
}
