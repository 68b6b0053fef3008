namespace SYSALIN.Client.Ship.Hull
{
    /// <summary>
    /// Values are implicit, so inserting an entry in the middle shifts every value after it.
    /// </summary>
    public enum LightEvent
    {
        AlarmCycleOff,
        AlarmCycleOn,
        AlarmEnded,
        AlarmStarted,
        PowerOff,
        PowerOn,
        ImpulseEnter,
        ImpulseExit,
        HullDamage,
        SilentMode,
        ImpulseCharge,
        PowerFailure,
        None,
        // The ship's void jump stages (LightSourceController.ReactionToPlayerShipVoidJumpState).
        CooldownStateEvent,
        JumpToRegionStateEvent,
        WaitingForContractStateEvent,
        WaitingForConfirmationStateEvent,
        WaitingForCrewStateEvent,
        ChargingCapacitorStateEvent,
        WindToTransitStateEvent,
        VoidTransitStateEvent,
        WaitingForPlayerToEnterVoidJumpPodStateEvent,
        VoidJumpPodTransitStateEvent,
        /// <summary>
        /// The normal lighting: no jump stage that the lights show.
        /// </summary>
        DefaultEvent,
    }
}
