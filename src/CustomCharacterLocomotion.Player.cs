public partial class CustomCharacterLocomotion
{
    /// <summary>
    /// The player this character is.
    /// </summary>
    public SYSALIN.Game.Player.Player Player => GetComponent<SYSALIN.Game.Player.Player>();
}
