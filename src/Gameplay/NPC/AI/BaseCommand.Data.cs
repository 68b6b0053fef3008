using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// The targets and places a command is about, in a file of its own because they need the
    /// space objects.
    /// </summary>
    public abstract partial class BaseCommand
    {
        /// <summary>
        /// What the order is about, as the behaviours read it.
        /// </summary>
        public class CommandData
        {
            public OrbitObject target;
            public OrbitObject secondaryTarget;
            public OrbitObject endDestination;
            public Vector3? targetPosition;
            public Vector3Int? SectorCoords;
            public ExternalNPCTaskRequest Task;
        }

        [System.NonSerialized]
        private CommandData _data;

        /// <summary>
        /// Read once from the fields the command was made with, so every behaviour finds the
        /// target and place of any command in the same spot.
        /// </summary>
        public CommandData data => _data ??= ReadCommandData();

        private CommandData ReadCommandData()
        {
            var read = new CommandData();
            switch (this)
            {
                case CommandAttack attack:
                    read.target = attack.Target;
                    break;
                case CommandAggressiveMove move:
                    read.target = move.Target;
                    break;
                case CommandEscort escort:
                    read.target = escort.Target;
                    break;
                case CommandCreate create:
                    read.target = create.Target;
                    break;
                case CommandFleeFromTarget flee:
                    read.target = flee.TargetObject;
                    break;
                case CommandScoutAroundTarget scout:
                    read.target = scout.TargetObject;
                    read.targetPosition = scout.TargetObject == null ? scout.FallbackTargetPoint : (Vector3?)null;
                    break;
                case CommandInvestigate investigate:
                    read.targetPosition = investigate.Position;
                    break;
                case CommandMoveTo moveTo:
                    read.targetPosition = moveTo.Position;
                    break;
                case CommandRoamAroundPosition roam:
                    read.targetPosition = roam.AreaCenter;
                    break;
                case CommandVoidJump jump:
                    read.target = jump.EnemyToAttackAfterJump;
                    read.targetPosition = jump.JumpIntoSpecificPosition ? jump.ArrivalWorldSpacePosition : (Vector3?)null;
                    read.SectorCoords = jump.Target != null ? jump.Target.Location : (Vector3Int?)null;
                    break;
                case CommandMoveWhileProtected protectedMove:
                    read.targetPosition = protectedMove.Destination;
                    break;
            }
            return read;
        }
    }
}
