namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The stages of a void jump, in the order a jump passes them: idle, the engines engaging,
    /// the void itself (by autopilot), approaching and arriving, holding at the exit, and the
    /// relocation and sector loading in between; after these, the phases the jump displays, the
    /// ship's lights and the debug console name that no state of today's system stands for.
    /// </summary>
    public enum VoidJumpStateKind
    {
        Inactive,
        Engaging,
        Void,
        Autopilot,
        Approaching,
        ExitHold,
        Relocating,
        FetchSectorState,
        Arriving,

        /// <summary>A destination is plotted and the drive waits for the helm to confirm the jump.</summary>
        Ready,
        /// <summary>The ship turning onto its exit heading before the spin-up.</summary>
        Aligning,
        /// <summary>The departure countdown to a plotted destination.</summary>
        Departing,
        /// <summary>The departure countdown with no waypoint plotted: the jump goes unstable.</summary>
        DepartingWithoutWaypoint,
        /// <summary>The jump has ended at its destination and the drive is not yet reset.</summary>
        Completed,
        /// <summary>The drive is switched off: no jump can start.</summary>
        Disabled,
        /// <summary>Spinning up into an unstable tunnel.</summary>
        UnstableSpinUp,
        /// <summary>Travelling through an unstable tunnel.</summary>
        UnstableTunnel,
        /// <summary>Unstable travel at low tunnel energy.</summary>
        UnstableLowTravelling,
        /// <summary>Unstable travel at high tunnel energy.</summary>
        UnstableHighTravelling,
        /// <summary>Unstable travel before the destination is reached.</summary>
        UnstablePreDestination,
        /// <summary>Unstable travel once the destination is passed.</summary>
        UnstablePostDestination,
        /// <summary>The unstable tunnel spinning the ship before the destination is reached.</summary>
        UnstableSpinningPreDestination,
        /// <summary>The unstable tunnel spinning the ship once the destination is passed.</summary>
        UnstableSpinningPostDestination,
        /// <summary>Spinning down out of an unstable tunnel.</summary>
        UnstableSpinDown,
        /// <summary>Pulled out of the tunnel by an interdiction.</summary>
        Interdicted,
        /// <summary>The drive cooling down after a jump; no new jump yet.</summary>
        Cooldown,
        /// <summary>A short jump to another region of the same sector.</summary>
        JumpToRegion,
        /// <summary>The jump waits for the crew to take their places.</summary>
        WaitingForCrew,
        /// <summary>The drive winding up from charged to the void transit.</summary>
        WindToTransit,
        /// <summary>The jump waits for a player to enter the void jump pod.</summary>
        WaitingForPlayerToEnterVoidJumpPod,
        /// <summary>The void jump pod carrying its player through the void.</summary>
        VoidJumpPodTransit,
        /// <summary>The ship's jump collider being prepared before the departure.</summary>
        PrepareCollider
    }
}
