namespace UI.MainHUD
{
    /// <summary>
    /// How HUD alerts and new key hints catch the eye.
    /// </summary>
    public static class HUDAlerts
    {
        /// <summary>
        /// Seconds a new alert or hint blinks for.
        /// </summary>
        public static float blinkSpeed = 0.5f;
    }
}
