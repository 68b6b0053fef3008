namespace SYSALIN.Client.Ship.Views
{
    /// <summary>
    /// The sound a diode gives when its view changes: the operating sound or the stop sound.
    /// </summary>
    public enum SoundType
    {
        Op,
        Stop
    }
}
