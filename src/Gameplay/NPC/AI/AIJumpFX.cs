/*
 * Declares inspector events for the stages of a BehJumpToSector jump, from turning and charging
 * through travel into an active or inactive sector to the end. Each event passes the jump
 * behaviour.
 */
using UnityEngine.Events;

namespace Gameplay.NPC.AI
{
    public class AIJumpFX : AIBehaviourFX<BehJumpToSector>
    {
        public UnityEvent<BehJumpToSector> OnRotating;
        public UnityEvent<BehJumpToSector> OnChargingJumpOutOfActiveSector;
        public UnityEvent<BehJumpToSector> OnChargingJumpOutOfInactiveSector;
        public UnityEvent<BehJumpToSector> OnTravelling;
        public UnityEvent<BehJumpToSector> OnTravellingIntoActiveSector;
        public UnityEvent<BehJumpToSector> OnTravellingIntoInactiveSector;
        public UnityEvent<BehJumpToSector> OnFinishedJump;
    }
}
