public partial class Periscope
{
    /// <summary>
    /// Whether a player looking through the periscope steers its view now.
    /// </summary>
    [System.NonSerialized] public bool isControllable;
}
