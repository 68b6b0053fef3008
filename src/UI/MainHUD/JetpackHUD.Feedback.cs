namespace UI.MainHUD
{
    /// <summary>
    /// JetpackHUD's text table and the rotation feedback the character's jetpack sends.
    /// </summary>
    public partial class JetpackHUD
    {
        /// <summary>
        /// The string table the warnings' texts are read from.
        /// </summary>
        public string controllables = "Controllables";

        /// <summary>
        /// Turns the HUD's dial to the jetpack's rotation ("OnJetpackRotation"), in degrees.
        /// </summary>
        public void SetMovementFeedback(float rotation)
        {
            if (_jetpackVe != null)
            {
                _jetpackVe.SetHUDRotation(rotation);
            }
        }
    }
}
