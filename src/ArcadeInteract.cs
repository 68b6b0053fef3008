/// <summary>
/// The arcade interaction mode: whether the local player sits at a gunner station.
/// </summary>
public static class ArcadeInteract
{
    /// <summary>
    /// Whether the local player sits at a gunner station.
    /// </summary>
    public static bool IsAtGunnerStation { get; private set; }

    public static void setGunnerStation(bool atGunnerStation)
    {
        IsAtGunnerStation = atGunnerStation;
    }
}
