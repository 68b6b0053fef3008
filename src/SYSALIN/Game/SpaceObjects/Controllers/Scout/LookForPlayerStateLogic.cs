using SYSALIN.Space.SpaceObjects;
using SYSALIN.Space.Utils;
using SYSALIN.Utils.Extension;
using SYSALIN.Utils.SimpleFsm;
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers.Scout
{
    /// <summary>
    /// Represents a state that forces the scout to look around for a player.
    /// </summary>
    public class LookForPlayerStateLogic : AbstractStateLogic
    {
        /// <summary>
        /// Seconds before a new look direction may be chosen, seconds per single look, and the
        /// total search time.
        /// </summary>
        public const float LookForPlayerDelay  = 1.5f;
        public const float SingleLookAroundTime = 2.0f;
        public const float TotalLookAroundTime = 8.0f;
        
        /// <summary>
        /// Random system used to compute and figure out where the player could have gone.
        /// </summary>
        public readonly System.Random random;
        
        /// <summary>
        /// Current scout controller performing this state.
        /// </summary>
        public readonly ScoutController scoutController;

        public LookForPlayerStateLogic(ScoutController scoutController)
        {
            this.scoutController = scoutController;
            random = new System.Random();
        }
        
        /// <summary>
        /// The last known angle the scout controller was looking at before defaulting to <see cref="LookState.GoingToLastPosition"/>.
        /// Used to help determine the possibility of where the player could have gone after losing track of them.
        /// </summary>
        public float lastLookAtPositionAngle;
        
        /// <summary>
        /// The current state of looking for the player.
        /// </summary>
        public LookForPlayerStateLogic.LookState lookForPlayerState;
        
        /// <summary>
        /// The next time that this scout could change its direction while looking around.
        /// </summary>
        public float nextLookForPlayerTime;
        
        /// <summary>
        /// The last position this scout thinks the player was in if lost or could be.
        /// </summary>
        public Vector3 playerShipLastPosition;
        
        /// <summary>
        /// The time since the scout was last looking around to perform to reset a single-looking-about action.
        /// </summary>
        public float singleLookAroundTimer;
        
        /// <summary>
        /// The time since the scout was last performing or starting a look-about action to perform to reset the full look-around action.
        /// </summary>
        public float totalLookAroundTimer;

        /// <summary>
        /// If the scout is done looking for the player.
        /// </summary>
        public bool DoneLooking
        {
            // Once reached, DoneLooking is never set back here; only LogicEnter restarts the
            // search.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lookForPlayerState == LookState.DoneLooking; }
        }

        /// <summary>
        /// Current distance for completion to ensure that the area the player could be in was searched.
        /// </summary>
        public float DistanceForCompletion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.ShipMover.moveSpeed * Time.deltaTime + 0.01f; }
        }

        /// <summary>
        /// The player controlled ship.
        /// </summary>
        public ISpaceCraft PlayerShip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.PlayerShip; }
        }

        /// <summary>
        /// The current space craft that belongs to this ship.
        /// </summary>
        public ISpaceCraft ThisShip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scoutController.ThisShip; }
        }

        /// <summary>
        /// Sets the <see cref="lookForPlayerState"/> to <see cref="LookState.GoingToLastPosition"/> and sets the speed of traversal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicEnter()
        {
            lookForPlayerState = LookState.GoingToLastPosition;
            playerShipLastPosition = PlayerShip.Position;
            scoutController.ShipMover.moveSpeed = scoutController.ShipMover.originalMoveSpeed;
        }

        /// <summary>
        /// Checks both the <see cref="totalLookAroundTimer"/> and <see cref="singleLookAroundTimer"/> and resets them by the current state to simulate a human-looking controlled direction choice.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LogicUpdate()
        {
            singleLookAroundTimer += Time.deltaTime;
            totalLookAroundTimer  += Time.deltaTime;

            switch (lookForPlayerState)
            {
                case LookState.GoingToLastPosition:
                    UpdateGoToLastPosition();
                    break;
                case LookState.LookingAround:
                    UpdateLookAround();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Timers reset once they reach their limits. Because the total timer resets at 8, the
            // strict greater-than check in UpdateLookAround never sees it above 8.
            singleLookAroundTimer = singleLookAroundTimer < SingleLookAroundTime
                ? singleLookAroundTimer
                : 0.0f;
            totalLookAroundTimer = totalLookAroundTimer < TotalLookAroundTime
                ? totalLookAroundTimer
                : 0.0f;
        }

        /// <summary>
        /// Gets a new position to look at by randomly changing direction away from the <see cref="lastLookAtPositionAngle"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Vector3 GetNewLookAtPosition()
        {
            // Turns by 180 to 225 degrees, with the sign chosen at random.
            lastLookAtPositionAngle -=
                (float)(180.0f + random.NextDouble() * 45.0f) *
                (random.Next(2) == 0 ? -1 : 1);

            var newDirection =
                lastLookAtPositionAngle.RotateDirectionBy(scoutController.ThisShip.SpaceCraft.Hull.Forward,
                    90.0f);
            // The new target is projected 1020 units along the new direction.
            var projectedPosition = SpaceCraftUtil.GetProjectedLookPosition(scoutController.Position,
                playerShipLastPosition,
                newDirection, 1020.0f);

            return projectedPosition;
        }

        /// <summary>
        /// Looks for the player by preforming the current logic associated with <see cref="lookForPlayerState"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LookForPlayer()
        {
            // Duplicates LogicUpdate, so calling both in one tick advances the timers twice.
            singleLookAroundTimer += Time.deltaTime;
            totalLookAroundTimer  += Time.deltaTime;

            switch (lookForPlayerState)
            {
                case LookState.GoingToLastPosition:
                    UpdateGoToLastPosition();
                    break;
                case LookState.LookingAround:
                    UpdateLookAround();
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            singleLookAroundTimer = singleLookAroundTimer < SingleLookAroundTime
                ? singleLookAroundTimer
                : 0.0f;
            totalLookAroundTimer = totalLookAroundTimer < TotalLookAroundTime
                ? totalLookAroundTimer
                : 0.0f;
        }

        /// <summary>
        /// Performs actions for updating the ship to where the player last known position was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateGoToLastPosition()
        {
            if (Vector3.Distance(ThisShip.Position, playerShipLastPosition) > DistanceForCompletion)
            {
                scoutController.ShipMover.LookAt(SpaceCraftUtil.GetProjectedLookPosition(
                    scoutController.transform.position,
                    playerShipLastPosition,
                    scoutController.ThisShip.Transform.forward,
                    30));

                scoutController.ShipMover.MoveShip(playerShipLastPosition);
            }
            else
            {
                // On arrival, switches to looking around and replaces the last known position with
                // the first look target.
                lookForPlayerState     = LookState.LookingAround;
                playerShipLastPosition = GetNewLookAtPosition();
            }
        }

        /// <summary>
        /// Preforms spinning looking around logic to check around the player.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateLookAround()
        {
            // A new target is picked only after the delay and once the current one is reached.
            if (singleLookAroundTimer > LookForPlayerDelay && Vector3.Distance(ThisShip.Position, playerShipLastPosition) <
                DistanceForCompletion)
            {
                playerShipLastPosition = GetNewLookAtPosition();
            }

            if (totalLookAroundTimer > TotalLookAroundTime)
            {
                lookForPlayerState = LookState.DoneLooking;
            }

            scoutController.ShipMover.LookAt(SpaceCraftUtil.GetProjectedLookPosition(scoutController.transform.position,
                playerShipLastPosition,
                scoutController.ThisShip.Transform.forward,
                30));

            scoutController.ShipMover.MoveShip(playerShipLastPosition);
        }

        /// <summary>
        /// Lists out options for which direction the ship could traverse into while looking.
        /// </summary>
        public enum LookState
        {
            GoingToLastPosition,
            LookingAround,
            DoneLooking
        }
    }
}
