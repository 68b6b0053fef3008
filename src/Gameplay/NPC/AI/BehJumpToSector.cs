/*
 * Carries an NPC through a void jump to another sector in three steps: stop and rotate, charge,
 * then jump, with Inactive as the rest state. It is driven from outside: Tick throws, and
 * RunUpdate ticks the current step's action. TryActivateBehaviour resolves the destination from
 * the command's coordinates, joins or creates the ship's jump, and records the destination, enemy
 * and task on the AI. OnBehaviourStart then moves Inactive to Rotation. The jump action's
 * PhaseChanged event moves the step to Jumping, and OnBehaviourEnd restores the mover and shooter
 * and returns to Inactive.
 */
using System;
using System.Linq;
using SYSALIN;
using DG.Tweening;
using SYSALIN.Ship.Modules;
using ExitGames.Client.Photon;
using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using SYSALIN.Client;
using SYSALIN.Game;
using UI.ObjectiveArrows;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;
using ResourceAssets;

namespace Gameplay.NPC.AI
{
    // Behaviour to enable jumping to another sector. This is blocked when the NPC has LockedTarget on :Visual signal, or in MinePosition or AttackTarget states.
    [Serializable]
    public class BehJumpToSector : BaseBehaviour, IExternallyUpdateable
    {
        /// <summary>
        /// Sent over the network as a byte, so the member order must match on both ends.
        /// </summary>
        public enum JumpToSectorStep : byte
        {
            Rotation,
            Charging,
            Jumping,
            Inactive
        }

        [SerializeField]
        public GameObjectRef objectToSpawnOnEntryPosition;
        public GameObject instantiatedObjectToSpawnOnEntryPosition = null;
        public const int MAX_BLOCKED_JUMP_RETRIES = 3;
        /// <summary>
        /// Set at activation from the command's target or the AI's. IsViableVoidJumpPosition aims
        /// its angle test at it.
        /// </summary>
        public OrbitObject enemyToAttackEndOfJump = null;
        public const int TARGET_MASK = 1024;
        public ActStopAndRotateTowards actStopAndRotateTowardsAction;
        public ActJumpToSector actJumpToSectorAction;
        public JumpToSectorStep activeBehaviourStep;
        public Action<JumpToSectorStep> OnJumpStepChanged;

        public int ID => ai.npcShip.ID;
        public bool ShouldExternallyUpdate => ai.CanExternallyUpdate;
        public OrbitObject OrbitObject => ai.OrbitObject;
        public OrbitObject EnemyToAttackEndOfJump => enemyToAttackEndOfJump;
        public JumpToSectorStep ActiveBehaviourStep => activeBehaviourStep;

        public override NPCState State => NPCState.JumpToSector;
        /// <summary>
        /// Returns the real arrival position once the jump action has reached its destination;
        /// before that, it returns a random spawn point of the target sector.
        /// </summary>
        public Vector3 ArrivalPosition => actJumpToSectorAction != null && actJumpToSectorAction.HasReachedDestination ?
                                                actJumpToSectorAction.ArrivalPosition :
                                                actJumpToSectorAction.TargetSector.RandomSpawnPoint;

        public GameSessionSector TargetSector => actJumpToSectorAction.TargetSector;
        public DataVoidJump VoidJumpData => actJumpToSectorAction?.voidJumpData;

        public override void Initialize(NpcAI ai)
        {
            base.Initialize(ai);

            actStopAndRotateTowardsAction = new ActStopAndRotateTowards();
            // Unlike the other behaviours here, both actions receive this behaviour as their
            // second Initialize argument.
            actStopAndRotateTowardsAction.Initialize(ai, this);


            actJumpToSectorAction = new ActJumpToSector();
            actJumpToSectorAction.Initialize(ai, this);
            // This subscription is the only path in this class that moves the step to Jumping.
            actJumpToSectorAction.PhaseChanged += OnJumpActionStepChanged;

            // The entry object is instantiated once per Initialize and destroyed in OnDestroy.
            instantiatedObjectToSpawnOnEntryPosition = objectToSpawnOnEntryPosition.Instantiate(true);
            // At rest until a jump order starts it, as OnBehaviourEnd leaves it.
            activeBehaviourStep = JumpToSectorStep.Inactive;
        }

        public override void OnBehaviourStart()
        {
            // A start from Inactive begins rotating, and a start again while Rotation skips ahead
            // to Charging. Charging and Jumping are left as they are.
            if (activeBehaviourStep == JumpToSectorStep.Inactive)
            {
                ChangeBehaviourStep(JumpToSectorStep.Rotation);
            }
            else if (activeBehaviourStep == JumpToSectorStep.Rotation)
            {
                ChangeBehaviourStep(JumpToSectorStep.Charging);
            }
            base.OnBehaviourStart();
        }

        public override void OnBehaviourEnd()
        {
            // Ending always unblocks firing and muzzle rotation, resets the brakes, and drops any
            // velocity constraint after reverting it, whichever step was active.
            npcShip.Mover.ResetBrakes();
            npcShip.Shooter.BlockMuzzleRotation = false;
            npcShip.Shooter.BlockFiring = false;
            ChangeBehaviourStep(JumpToSectorStep.Inactive);

            ai.hasReceivedAnchorableTaskFromParent = false;

            npcShip.Mover.ConstraintVelocity?.RevertConstraints();
            npcShip.Mover.ConstraintVelocity = null;
            base.OnBehaviourEnd();
        }

        /// <summary>
        /// Every phase change the jump action reports moves to Jumping and is forwarded as
        /// void-jump feedback.
        /// </summary>
        public void OnJumpActionStepChanged(VoidJumpInstanceData jumpData)
        {
            ChangeBehaviourStep(JumpToSectorStep.Jumping);
            GameEvent.OnVoidJumpFeedback.Invoke(jumpData);
        }

        public override void OnDestroy()
        {
            if (instantiatedObjectToSpawnOnEntryPosition != null)
                Object.Destroy(instantiatedObjectToSpawnOnEntryPosition);
            ai.hasReceivedAnchorableTaskFromParent = false;
            base.OnDestroy();
        }

        /// <summary>
        /// Inactive does nothing here, so updates before activation or after the end are no-ops.
        /// </summary>
        public void RunUpdate()
        {
            switch (activeBehaviourStep)
            {
                case JumpToSectorStep.Rotation:
                    // During rotation, the sector arrow is posted on every update. The client
                    // feedback value is the reciprocal of stepModifierJumpSpeed, so 0.5 gives 2.
                    ObjectiveArrows.AddSectorArrow(ai.MyAgent, actJumpToSectorAction.TargetSector.Location, EArrowPriority.NPCJump);
                    ai.OnClientInteractFeedback(new[]{ 1f / actStopAndRotateTowardsAction.stepModifierJumpSpeed });
                    actStopAndRotateTowardsAction.Tick();
                    // When rotation completes, a non-viable position aborts the jump through the
                    // ship; otherwise charging begins.
                    if (actStopAndRotateTowardsAction.IsCompleted())
                    {
                        if (IsViableVoidJumpPosition(npcShip.position) == false)
                            ai.npcShip.AbortJump();
                        else
                            ChangeBehaviourStep(JumpToSectorStep.Charging);
                    }
                    break;
                case JumpToSectorStep.Charging:
                    // Charging drops any velocity constraint on every update and reports the
                    // joined jump's ChargePercent. This needs JoinedVoidJump, which activation
                    // sets.
                    npcShip.Mover.ConstraintVelocity?.RevertConstraints();
                    npcShip.Mover.ConstraintVelocity = null;
                    float jumpCharge = actJumpToSectorAction.JoinedVoidJump.ChargePercent;
                    ai.OnClientInteractFeedback(new[] { jumpCharge });
                    actJumpToSectorAction.Tick();
                    break;
                case JumpToSectorStep.Jumping:
                    actJumpToSectorAction.Tick();
                    break;
            }
        }

        public override void Tick()
        {
            // This behaviour must be advanced through RunUpdate; reaching the normal tick path
            // throws.
            throw new Exception($"Attempting to tick JumpToSector, it should be external");
        }

        public void ChangeBehaviourStep(JumpToSectorStep step)
        {
            // Entering Rotation clears the ship AI's investigated flag.
            if(step == JumpToSectorStep.Rotation) npcShip.npcAI.investigated = false;
            activeBehaviourStep = step;
            OnJumpStepChanged?.Invoke(step);
        }

        public override bool IsCompleted()
        {
            return false;
        }
        
        public bool IsViableVoidJumpPosition(Vector3 position)
        {
            // The position passes unless the task is an Assault from a source other than the
            // friendly fleet and JumpConditionsViability fails; with no task, the first test is
            // already true. The last test treats ai.AgentPosition as a direction from the world
            // origin. It passes when the line from the position to the enemy is no further off
            // that direction than the line from the agent.
            return npcShip.npcAI.Task?.type != ExternalNPCTaskRequest.TaskType.Assault ||
                   npcShip.npcAI.Task?.externalRequestSource == _ai.FriendlyFleet ||
                   _ai.Utilities.JumpConditionsViability() ||
                   Vector3.Angle(enemyToAttackEndOfJump.transform.position - position, ai.AgentPosition) <=
                   Vector3.Angle(enemyToAttackEndOfJump.transform.position - ai.AgentPosition, ai.AgentPosition);
        }

        public override bool TryActivateBehaviour(BaseCommand command)
        {
            // Requires a void-jump command that carries sector coordinates.
            if (!(command is CommandVoidJump) || command.data.SectorCoords == null)
                return false;

            actJumpToSectorAction.OriginSector = ai.npcShip.GetCurrentSector();
            actJumpToSectorAction.JoinedVoidJump = ai.npcShip.CurrentVoidJump;

            // The game void is looked up only for the two neighbouring cases that need it.
            GameVoid GetGameVoid() => CGPlayer.SessionManager.GetGameVoidFromCoordinates(
                command.data.SectorCoords.Value);
            GameSessionSector destinationSector;
            // Only three destinations are accepted. The current coordinates give the active
            // sector. Current minus (1,1,1) gives the previous sector, so from (3,5,2) that is
            // (2,4,1). Current minus (0,1,0) gives the previous vertically aligned sector, so
            // (3,4,2). Any other coordinates are rejected.
            if (command.data.SectorCoords == CGPlayer.SessionManager.SessionData.CurrentSessionCoordinates)
                destinationSector = CGPlayer.SessionManager.activeSector;
            else if (command.data.SectorCoords == CGPlayer.SessionManager.SessionData.CurrentSessionCoordinates - Vector3Int.one)
                destinationSector = GetGameVoid().PreviousSector;
            else if (command.data.SectorCoords == CGPlayer.SessionManager.SessionData.CurrentSessionCoordinates - new Vector3Int(0,1,0))
                destinationSector = GetGameVoid().PreviousVerticallyAlignedSector;
            else
                return false;
            actJumpToSectorAction.TargetSector = destinationSector;
            // A departing ship joins a jump of its own, as one arriving through a jump has.
            ai.npcShip.CurrentVoidJump ??= new VoidJumpInstanceData
            {
                OriginSector = actJumpToSectorAction.OriginSector,
                TargetSector = destinationSector,
                Jumper = ai.OrbitObject,
                StartPosition = ai.npcShip.position
            };
            // Re-read after the ??= so the action holds whichever jump the ship now has.
            actJumpToSectorAction.JoinedVoidJump = ai.npcShip.CurrentVoidJump;

            ai.DestinationSectorLayoutData = destinationSector;
            npcShip.AnchoredObjectTrajectory.UseNonNormalizedTime = true;
            // Unity's object-to-bool test picks the command's target only if it is a live object;
            // otherwise it uses the AI's stored enemy.
            enemyToAttackEndOfJump = command.data.target ? command.data.target : ai.enemyToAttackEndOfJump;
            // The preferred arrival position is kept unless the command supplies one.
            ai.PreferredArrivalPositionOnDestination = command.data.targetPosition ?? ai.PreferredArrivalPositionOnDestination;

            OrbitObject enemyNPC = enemyToAttackEndOfJump ? enemyToAttackEndOfJump : ai.targetOrbitObject;
            // Falls back to the AI's target object. The conditional turns a destroyed Unity object
            // into a true null.
            ai.DestinationSectorEnemyReference = enemyNPC ? enemyNPC : null;
            ai.Task = command.data.Task;
            ai.hasReceivedCommandFromParent = true; // needed to prevent ships from receiving a task after they have arrived in the new sector

            return true;
        }

        /// Serialization
        public override void WriteData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.WriteData(stream, info);

            // The order is the step byte, both actions, then the entry object's path or null.
            // ReadData consumes them in the same order.
            stream.SendNext((byte)activeBehaviourStep);

            actStopAndRotateTowardsAction.WriteData(stream, info);
            actJumpToSectorAction.WriteData(stream, info);

            stream.SendNext(objectToSpawnOnEntryPosition != null ? objectToSpawnOnEntryPosition.Path : null);
        }

        public override void ReadData(Photon.Pun.PhotonStream stream, Photon.Pun.PhotonMessageInfo info)
        {
            base.ReadData(stream, info);

            // Goes through ChangeBehaviourStep, so a received Rotation also clears investigated
            // and raises OnJumpStepChanged.
            ChangeBehaviourStep((JumpToSectorStep)(byte)stream.ReceiveNext());

            actStopAndRotateTowardsAction.ReadData(stream, info);
            actJumpToSectorAction.ReadData(stream, info);

            // For a packet older than lastReceivedServerTime, the path is still read so the stream
            // stays aligned, but it is discarded.
            if ((double)info.SentServerTime - lastReceivedServerTime < 0f)
            {
                stream.ReceiveNext();
            }
            else
            {
                var path = (string)stream.ReceiveNext();
                // A null path keeps the existing reference.
                if (path != null)
                    objectToSpawnOnEntryPosition = new GameObjectRef(path);
            }
        }

        #region DEBUG
        public void NotifyEndOfJumpInternal()
        {
            // Re-enables the renderer on the orbit object's GameObject.
            OrbitObject.gameObject.GetComponent<Renderer>().enabled = true;
        }
        
        public void JumpToActiveSector_DEBUG()
        {
            NpcShip npcShipController = ai.npcShip;
            
            DataVoidJump dataVoidJump;
            
            if (actJumpToSectorAction.OriginSector != CGPlayer.SessionManager.activeSector)
            {
                // The first enemy jump is chosen: a non-Return jump when the origin is not the
                // active sector, a Return jump otherwise. First throws if the dictionary has no
                // such entry.
                dataVoidJump = CGPlayer.SessionManager.EnemyVoidJumpDictionary.First(voidJump => voidJump.Key.VoidJumpType != EVoidJumpType.Return).Key;
            }
            else
            {
                dataVoidJump = CGPlayer.SessionManager.EnemyVoidJumpDictionary.First(voidJump => voidJump.Key.VoidJumpType == EVoidJumpType.Return).Key;
            }
            // Missing spawn corners and spawn location are filled in from the session's jump spawn
            // positions.
            dataVoidJump.LocalSpawnCorners ??= CGPlayer.SessionManager.jumpSpawnPositions;
            dataVoidJump.prevSpawnLocation ??= CGPlayer.SessionManager.jumpSpawnPositions[0];
            ushort voidJumpID = dataVoidJump.ID;

            int pseudoSpawnPos = EnemyNPCManager.pseudoRandom;
            Vector3 randomJumpPosition = EnemyNPCManager.GetRandomCornerSpawnPosition(CGPlayer.SessionManager.jumpSpawnPositions, ref pseudoSpawnPos);
            Vector3 voidJumpPosition = randomJumpPosition;
            
            // The end position is a random spawn corner moved along -forward by the orbit radius
            // plus 1.05; radius 4 gives 5.05.
            Vector3 point = (npcShipController.ship.ShipOrbitObjectData.OrbitRadius + 1.05f) * -Vector3.forward;
            Vector3 endPosition = point + voidJumpPosition;
            
            var d = CGPlayer.SessionManager.activeSector;
            
            if (ai.ExternalNPCTask != null && ai.enemyToAttackEndOfJump != null)
                ai.PreferredArrivalPositionOnDestination = ai.enemyToAttackEndOfJump.transform.position;
            // The jump is sent to the active sector's location, carrying only the chosen jump's
            // ID.
            ai.npcShip.JumpToSectorDataSpawn(d.Location, endPosition, voidJumpID);
        }

        public void JumpToOffworldSector_DEBUG()
        {
            NpcShip npcShipController = ai.npcShip;
            
            DataVoidJump dataVoidJump;
            
            // Builds a jump with fixed literal values instead of taking one from the dictionary;
            // the rest matches the active-sector variant.
            dataVoidJump = new DataVoidJump
            {
                SectorCoords = new Vector3Int(111, 111, 111),
                LocalSpawnCorners = null,
                prevSpawnLocation = Vector3.zero,
                ID = 111
            };
            
            dataVoidJump.LocalSpawnCorners ??= CGPlayer.SessionManager.jumpSpawnPositions;
            dataVoidJump.prevSpawnLocation ??= CGPlayer.SessionManager.jumpSpawnPositions[0];
            ushort voidJumpID = dataVoidJump.ID;

            int pseudoSpawnPos = EnemyNPCManager.pseudoRandom;
            Vector3 randomJumpPosition = EnemyNPCManager.GetRandomCornerSpawnPosition(CGPlayer.SessionManager.jumpSpawnPositions, ref pseudoSpawnPos);
            Vector3 voidJumpPosition = randomJumpPosition;
            
            Vector3 point = (npcShipController.ship.ShipOrbitObjectData.OrbitRadius + 1.05f) * -Vector3.forward;
            Vector3 endPosition = point + voidJumpPosition;
            
            var d = CGPlayer.SessionManager.activeSector;
            
            if (ai.ExternalNPCTask != null && ai.enemyToAttackEndOfJump != null)
                ai.PreferredArrivalPositionOnDestination = ai.enemyToAttackEndOfJump.transform.position;
            ai.npcShip.JumpToSectorDataSpawn(d.Location, endPosition, voidJumpID);
        }
        #endregion
    }
}
