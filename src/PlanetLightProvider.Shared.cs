public partial class PlanetLightProvider
{
    private static PlanetLightProvider _shared;

    /// <summary>
    /// The planet lights of the loaded scene: the first provider found, looked up again once it
    /// is destroyed.
    /// </summary>
    public static PlanetLightProvider Shared
    {
        get
        {
            if (_shared == null)
            {
                _shared = FindObjectOfType<PlanetLightProvider>();
            }
            return _shared;
        }
    }
}
