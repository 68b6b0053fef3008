namespace Gameplay.Ship.VoidJump
{
    public abstract partial class VoidJumpState
    {
        /// <summary>
        /// The jump's phases as numbers, in the order of <see cref="VoidJumpStateKind"/>, for code
        /// that switches on a state or compares states: no jump, the drive charging (engaging),
        /// the departure (warping into the void) and the arrival (spinning down at the destination).
        /// </summary>
        public const int None = (int)VoidJumpStateKind.Inactive;
        public const int Charging = (int)VoidJumpStateKind.Engaging;
        public const int Departure = (int)VoidJumpStateKind.Void;
        public const int Arrival = (int)VoidJumpStateKind.Arriving;

        /// <summary>
        /// The drive primed for the jump: the engines engaging (spin-up) once the helm commits to
        /// it, the first phase of a jump under way; the same phase as <see cref="Charging"/>.
        /// </summary>
        public const int PRIMED = (int)VoidJumpStateKind.Engaging;

        /// <summary>
        /// The destination is known and the ship approaches it (VoidJumpApproachingDestination and
        /// the other approaching states): the jump's target has been identified.
        /// </summary>
        public const int DestinationIdentified = (int)VoidJumpStateKind.Approaching;

        // The phases as the displays, lights and debug console name them. A name for a stage that
        // today's states stand for takes that stage's kind (the running system's states convert to
        // it); a phase no state stands for has its own kind.

        /// <summary>No jump: the drive idle (VoidJumpInactive).</summary>
        public const int Inactive = (int)VoidJumpStateKind.Inactive;

        /// <summary>No jump set up yet, as the void-jump flow HUD says it: the same phase as <see cref="Inactive"/>.</summary>
        public const int Unset = Inactive;

        /// <summary>The drive idle, waiting for a contract (a destination): the same phase as <see cref="Inactive"/>.</summary>
        public const int WaitingForContract = Inactive;

        /// <summary>A destination plotted, the drive waiting for the helm to pull the lever.</summary>
        public const int Ready = (int)VoidJumpStateKind.Ready;

        /// <summary>The plotted jump waiting for the helm's confirmation: the same phase as <see cref="Ready"/>.</summary>
        public const int WaitingForConfirmation = Ready;

        /// <summary>The ship turning onto its exit heading before the spin-up.</summary>
        public const int Rotating = (int)VoidJumpStateKind.Aligning;

        /// <summary>The departure countdown to a plotted destination.</summary>
        public const int Departing = (int)VoidJumpStateKind.Departing;

        /// <summary>The jump's countdown running: the same phase as <see cref="Departing"/>.</summary>
        public const int Counter = Departing;

        /// <summary>The departure countdown with no waypoint plotted.</summary>
        public const int DepartingWithoutWaypoint = (int)VoidJumpStateKind.DepartingWithoutWaypoint;

        /// <summary>The ship's jump collider being prepared before the departure.</summary>
        public const int PrepareCollider = (int)VoidJumpStateKind.PrepareCollider;

        /// <summary>The jump waits for the crew to take their places.</summary>
        public const int WaitingForCrew = (int)VoidJumpStateKind.WaitingForCrew;

        /// <summary>The drive spinning up into the void (VoidJumpAligning, VoidJumpSpinningUp).</summary>
        public const int SpinningUp = (int)VoidJumpStateKind.Engaging;

        /// <summary>The drive's capacitor charging for the jump: the same phase as <see cref="SpinningUp"/>.</summary>
        public const int ChargingCapacitor = SpinningUp;

        /// <summary>The drive winding up from charged to the void transit.</summary>
        public const int WindToTransit = (int)VoidJumpStateKind.WindToTransit;

        /// <summary>Stable travel through the void's tunnel (VoidJumpTravellingStable).</summary>
        public const int StableTunnel = (int)VoidJumpStateKind.Void;

        /// <summary>Travelling through the void: the same phase as <see cref="StableTunnel"/>.</summary>
        public const int Travelling = StableTunnel;

        /// <summary>The transit through the void: the same phase as <see cref="StableTunnel"/>.</summary>
        public const int VoidTransit = StableTunnel;

        /// <summary>The jump under way in the void (the terminal in use; what an unset exit vector returns to): the same phase as <see cref="StableTunnel"/>.</summary>
        public const int Active = StableTunnel;

        /// <summary>Travel keeping its heading to the destination by autopilot (VoidJumpTravellingUnstable).</summary>
        public const int TravellingKeepingDirectionToDestination = (int)VoidJumpStateKind.Autopilot;

        /// <summary>Approaching the destination (VoidJumpApproachingDestination and the other approaching states).</summary>
        public const int ApproachingDestination = (int)VoidJumpStateKind.Approaching;

        /// <summary>Holding at the exit the crew has set (VoidJumpExitVectorSet).</summary>
        public const int ExitVectorSet = (int)VoidJumpStateKind.ExitHold;

        /// <summary>The drive spinning down at the destination (VoidJumpSpinningDown).</summary>
        public const int SpinningDown = (int)VoidJumpStateKind.Arriving;

        /// <summary>The jump ended at its destination, the drive not yet reset.</summary>
        public const int Completed = (int)VoidJumpStateKind.Completed;

        /// <summary>The drive cooling down after a jump.</summary>
        public const int Cooldown = (int)VoidJumpStateKind.Cooldown;

        /// <summary>The drive switched off: no jump can start.</summary>
        public const int Disabled = (int)VoidJumpStateKind.Disabled;

        /// <summary>A short jump to another region of the same sector.</summary>
        public const int JumpToRegion = (int)VoidJumpStateKind.JumpToRegion;

        /// <summary>The jump waits for a player to enter the void jump pod.</summary>
        public const int WaitingForPlayerToEnterVoidJumpPod = (int)VoidJumpStateKind.WaitingForPlayerToEnterVoidJumpPod;

        /// <summary>The void jump pod carrying its player through the void.</summary>
        public const int VoidJumpPodTransit = (int)VoidJumpStateKind.VoidJumpPodTransit;

        /// <summary>Pulled out of the tunnel by an interdiction.</summary>
        public const int Interdicted = (int)VoidJumpStateKind.Interdicted;

        /// <summary>Spinning up into an unstable tunnel.</summary>
        public const int UnstableSpinUp = (int)VoidJumpStateKind.UnstableSpinUp;

        /// <summary>Travelling through an unstable tunnel.</summary>
        public const int UnstableTunnel = (int)VoidJumpStateKind.UnstableTunnel;

        /// <summary>Travelling through an unstable tunnel: the same phase as <see cref="UnstableTunnel"/>.</summary>
        public const int UnstableTravelling = UnstableTunnel;

        /// <summary>Unstable travel at low tunnel energy.</summary>
        public const int UnstableLowTravelling = (int)VoidJumpStateKind.UnstableLowTravelling;

        /// <summary>Unstable travel at high tunnel energy.</summary>
        public const int UnstableHighTravelling = (int)VoidJumpStateKind.UnstableHighTravelling;

        /// <summary>Unstable travel before the destination is reached.</summary>
        public const int UnstablePreDestination = (int)VoidJumpStateKind.UnstablePreDestination;

        /// <summary>Unstable travel once the destination is passed.</summary>
        public const int UnstablePostDestination = (int)VoidJumpStateKind.UnstablePostDestination;

        /// <summary>The unstable tunnel spinning the ship before the destination is reached.</summary>
        public const int UnstableSpinningPreDestination = (int)VoidJumpStateKind.UnstableSpinningPreDestination;

        /// <summary>The unstable tunnel spinning the ship once the destination is passed.</summary>
        public const int UnstableSpinningPostDestination = (int)VoidJumpStateKind.UnstableSpinningPostDestination;

        /// <summary>Spinning down out of an unstable tunnel.</summary>
        public const int UnstableSpinDown = (int)VoidJumpStateKind.UnstableSpinDown;

        /// <summary>
        /// The state's phase number; no state is no jump.
        /// </summary>
        public static implicit operator int(VoidJumpState state)
        {
            return (int)(state != null ? state.StateKind : VoidJumpStateKind.Inactive);
        }

        /// <summary>
        /// The state of a phase: the local jump system's state of that kind (its active state
        /// first), or, for a phase no state of the system stands for, a state that only names the
        /// phase, so that the number reads back the same.
        /// </summary>
        public static implicit operator VoidJumpState(int phase)
        {
            VoidJumpStateKind kind = (VoidJumpStateKind)phase;
            VoidJumpSystem system = VoidJumpSystem.LocalInstance;
            if (system != null)
            {
                if (system.activeState != null && system.activeState.StateKind == kind)
                {
                    return system.activeState;
                }

                VoidJumpState state = system.states?.Find(s => s.StateKind == kind);
                if (state != null)
                {
                    return state;
                }
            }

            return new PhaseOnly(kind) { voidJumpSystem = system };
        }

        /// <summary>
        /// A phase with no state of the system behind it: it stands for its kind and resolves no
        /// signal.
        /// </summary>
        private sealed class PhaseOnly : VoidJumpState
        {
            private readonly VoidJumpStateKind _kind;

            public PhaseOnly(VoidJumpStateKind kind)
            {
                _kind = kind;
            }

            public override VoidJumpStateKind StateKind => _kind;

            public override void ResolveSignal(VoidJumpSignal signal)
            {
            }

            public override string ToString()
            {
                return _kind.ToString();
            }
        }
    }
}
