/*
 * Void jump order into a sector. It can carry a set arrival point, a charge-up that is already
 * done, and an enemy to attack after arriving.
 */
using SYSALIN.Space;
using System.Runtime.CompilerServices;
using UnityEngine;


namespace Gameplay.NPC.AI
{
    [System.Serializable]
    public class CommandVoidJump : BaseCommand
    {
        // Cache
        [System.NonSerialized] public GameSessionSector Target;
        [System.NonSerialized] public bool JumpIntoSpecificPosition;
        [System.NonSerialized] public Vector3 ArrivalWorldSpacePosition;
        
        // Charged components
        [System.NonSerialized] public bool ChargedUpComplete;
        [System.NonSerialized] public OrbitObject EnemyToAttackAfterJump;

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandVoidJump(GameSessionSector targetSector, bool chargeUpComplete = false)
        {
            Target = targetSector;
            ChargedUpComplete = chargeUpComplete;
        }
        
        /// <summary>
        /// The position form always sets JumpIntoSpecificPosition to true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CommandVoidJump(
            GameSessionSector targetSector,
            Vector3 specificArrivalWorldSpacePosition,
            bool chargeUpComplete = false,
            OrbitObject enemyToAttackAfterJump = null)
        {
            Target = targetSector;
            JumpIntoSpecificPosition = true;
            ArrivalWorldSpacePosition = specificArrivalWorldSpacePosition;
            ChargedUpComplete = chargeUpComplete;
            EnemyToAttackAfterJump = enemyToAttackAfterJump;
        }
    }
}
