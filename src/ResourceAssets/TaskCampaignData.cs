namespace ResourceAssets
{
    /// <summary>
    /// What crafting an item does to the player's campaign: the item it upgrades, which leaves
    /// the shop once the upgrade is unlocked.
    /// </summary>
    public class TaskCampaignData
    {
        public GUIDUnion GUIDItemToUpgrade;
    }
}
