namespace SYSALIN.Profile
{
    /// <summary>
    /// The items the player has unlocked, by category.
    /// </summary>
    public partial class PlayerUnlocksCollection : CategorisedItemCollection
    {
    }
}
