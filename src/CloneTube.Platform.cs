public partial class CloneTube
{
    /// <summary>
    /// The character standing on the tube's platform; null while none is.
    /// </summary>
    [System.NonSerialized] public SYSALIN.Game.Player.Player ActiveCharacterOnPlatform;
}
