namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// The shop items the game checks for.
    /// </summary>
    public enum ShopItemId
    {
        MobileResistance,
    }
}
