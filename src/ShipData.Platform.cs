using Gameplay.SpacePlatforms;

public partial class ShipData
{
    /// <summary>The ship's outermost space platform (the first in its hierarchy).</summary>
    public SpacePlatform topSpacePlatform => Ship != null ? Ship.GetComponentInChildren<SpacePlatform>() : null;
}
