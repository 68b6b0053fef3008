namespace SYSALIN.Profile
{
    /// <summary>
    /// The unlocked items the player has not looked at yet, by category.
    /// </summary>
    public class PlayerUnseenCollection : CategorisedItemCollection
    {
    }
}
