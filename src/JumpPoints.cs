using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using UnityEngine;

/// <summary>
/// One exit of a sector: where in its origin sector a ship leaves for the sector it leads to.
/// </summary>
public class JumpPoints
{
    /// <summary>
    /// The sector the exit is in.
    /// </summary>
    public readonly GameSessionSector Origin;

    /// <summary>
    /// The sector the exit leads to.
    /// </summary>
    public readonly GameSessionSector Sector;

    /// <summary>
    /// The exit's position in the origin sector.
    /// </summary>
    public readonly Vector3 jumpPointPosition;

    public JumpPoints(GameSessionSector origin, GameSessionSector sector, Vector3 position)
    {
        Origin = origin;
        Sector = sector;
        jumpPointPosition = position;
    }

    public GameSessionSector SectorPtr => Sector;

    public Vector3 sectorPosition => jumpPointPosition;

    /// <summary>
    /// Facing out of the sector through the exit; no turn for an exit at the sector's centre.
    /// </summary>
    public Quaternion lookRotationToExitFacingOut =>
        jumpPointPosition == Vector3.zero ? Quaternion.identity : Quaternion.LookRotation(jumpPointPosition.normalized);

    /// <summary>
    /// Where the jumper leaves through this exit, in the origin sector: on the exit's plane, keeping
    /// the jumper's sideways offset from the exit.
    /// </summary>
    public Vector3 jumpPointAbsolutePositionFrom(NpcImpulseJumper jumper)
    {
        if (jumper == null || jumper.SpaceCraft == null || jumpPointPosition == Vector3.zero)
            return jumpPointPosition;
        Vector3 offset = jumper.SpaceCraft.ShipSectorPosition - jumpPointPosition;
        return jumpPointPosition + Vector3.ProjectOnPlane(offset, jumpPointPosition.normalized);
    }
}
