namespace UI.ObjectMarker
{
    /// <summary>
    /// Names of the marker events on the global event bus.
    /// </summary>
    public static class ObjectMarkerDataConst
    {
        /// <summary>
        /// Raised without arguments when the player's marker settings change.
        /// </summary>
        public const string MarkerSettingsChanged = "ObjectMarkerData.MarkerSettingsChanged";
    }

    /// <summary>
    /// Names of the interaction manager's events on the global event bus.
    /// </summary>
    public static class InteractionManagerConst
    {
        /// <summary>
        /// Raised without arguments when the local interaction mode changes.
        /// </summary>
        public const string InteractionManager = "InteractionManager.InteractionModeChanged";
    }

    /// <summary>
    /// Names of the local player's events on the global event bus.
    /// </summary>
    public static class LocalPlayerListener
    {
        /// <summary>
        /// Raised with the carried CarryableObject, or null when the local player lets go.
        /// </summary>
        public const string CarriedPayloadChanged = "LocalPlayer.CarriedPayloadChanged";
    }

    /// <summary>
    /// Names of the carryable power manager's events on the global event bus.
    /// </summary>
    public static class CarryablePowerManagerConsts
    {
        /// <summary>
        /// Raised with whether the player's ship is powered.
        /// </summary>
        public const string OnPlayerShipPowerChanged = "CarryablePowerManager.OnPlayerShipPowerChanged";
    }

    /// <summary>
    /// Names of the urgency marker's events on the global event bus.
    /// </summary>
    public static class InteractUrgencyMarkerListener
    {
        /// <summary>
        /// Raised with an EUrgencyMarkerTargetSource and the Transform the marker points at for it.
        /// </summary>
        public const string MarkerTargetRegistered = "InteractUrgencyMarker.MarkerTargetRegistered";

        /// <summary>
        /// Raised with whether the urgency marker is enabled.
        /// </summary>
        public const string MarkerEnabledChanged = "InteractUrgencyMarker.MarkerEnabledChanged";
    }
}
