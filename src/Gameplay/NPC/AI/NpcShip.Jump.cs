using SYSALIN.Game.SpaceObjects.Controllers;
using SYSALIN.Space;
using UnityEngine;

namespace Gameplay.NPC.AI
{
    public partial class NpcShip
    {
        /// <summary>
        /// How the ship follows the trajectory of what it is anchored to.
        /// </summary>
        public readonly AnchoredObjectTrajectory AnchoredObjectTrajectory = new AnchoredObjectTrajectory();

        /// <summary>
        /// The jump the ship takes part in; null while it is not jumping.
        /// </summary>
        [System.NonSerialized]
        public VoidJumpInstanceData CurrentVoidJump;

        /// <summary>
        /// The id of the void jump the ship last spawned through, and the coordinates of the
        /// sector it spawned in.
        /// </summary>
        [System.NonSerialized]
        public ushort CurrentVoidJumpID;

        [System.NonSerialized]
        public Vector3Int CurrentVoidJumpSectorLocation;

        private OrbitObject ShipObject => npcAI != null ? npcAI.OrbitObject : null;

        private GameObject ShipGameObject => ShipObject != null ? ShipObject.gameObject : gameObject;

        /// <summary>
        /// The id of the ship's orbit object; 0 without one.
        /// </summary>
        public int ID => ShipObject != null ? ShipObject.GetId() : 0;

        public Vector3 position => ShipGameObject.transform.position;

        /// <summary>
        /// The ship's orbit object as a spacecraft; null when it is not one.
        /// </summary>
        public SpaceCraft ship => npcAI != null ? npcAI.SpaceCraft : null;

        public NpcShipMover Mover => ShipGameObject.GetComponent<NpcShipMover>();

        public NpcShooter Shooter => ShipGameObject.GetComponent<NpcShooter>();

        /// <summary>
        /// The sector the ship's orbit object is in; null without one.
        /// </summary>
        public GameSessionSector GetCurrentSector()
        {
            return ShipObject != null ? ShipObject.Sector : null;
        }

        /// <summary>
        /// Gives up the jump: the ship leaves it and the AI drops the order, going back to its
        /// default behaviour.
        /// </summary>
        public void AbortJump()
        {
            CurrentVoidJump = null;
            if (npcAI != null)
            {
                npcAI.CancelCurrentCommand();
            }
        }

        /// <summary>
        /// The ship comes out of the void jump with that id in the sector at those coordinates,
        /// at endPosition: the jump is recorded as the current one and the ship placed there.
        /// </summary>
        public void JumpToSectorDataSpawn(Vector3Int sectorLocation, Vector3 endPosition, ushort voidJumpID)
        {
            GameSessionSector activeSector = Gameplay.CGPlayer.SessionManager.activeSector;
            CurrentVoidJumpID = voidJumpID;
            CurrentVoidJumpSectorLocation = sectorLocation;
            CurrentVoidJump = new VoidJumpInstanceData
            {
                OriginSector = GetCurrentSector(),
                TargetSector = activeSector != null && activeSector.Location == sectorLocation ? activeSector : null,
                Jumper = ShipObject,
                StartPosition = position,
                JumpPointPosition = endPosition,
                SectorEnterPosition = endPosition
            };
            ShipGameObject.transform.position = endPosition;
        }
    }
}
