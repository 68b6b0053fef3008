public partial class GameAssets
{
    /// <summary>
    /// How much spawner intensity each matching space object in a sector is worth.
    /// </summary>
    public float SpawnIntensityMultiplierPerSpaceObject = 1f;
}
