/// <summary>
/// How AudioSystem plays a sound.
/// </summary>
public enum AudioPlayType
{
    /// <summary>
    /// Once, without position.
    /// </summary>
    Single
}
