namespace UI.MainHUD
{
    /// <summary>
    /// Whether the local player controls a character.
    /// </summary>
    public static class InputControl
    {
        /// <summary>
        /// True while there is no local player to control.
        /// </summary>
        public static bool UnPossessed => SYSALIN.Game.Player.Player.Local == null;
    }
}
