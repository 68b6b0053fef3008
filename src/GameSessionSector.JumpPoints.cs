using System.Linq;
using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// The sector's exits to the other sectors, placed on its rim in the direction of each on the
/// star map, and the checks an impulse jump makes against them.
/// </summary>
public partial class GameSessionSector
{
    /// <summary>
    /// How far out the exits lie in a sector whose playable radius is not known.
    /// </summary>
    public const float DEFAULT_JUMP_POINT_DISTANCE = 1000f;

    /// <summary>
    /// The colour the charge effect of a ship jumping out of this sector shows.
    /// </summary>
    public Color ImpulseChargeColor = Color.cyan;

    /// <summary>
    /// Set while nothing may jump into the sector.
    /// </summary>
    public bool IsBlackedOut;

    public string name => SectorName;

    public int ID => SectorIndex;

    /// <summary>
    /// The sector's position on the star map.
    /// </summary>
    public Vector3 MapPosition => Definition != null ? Definition.PositionAU : Vector3.zero;

    public float JumpPointDistance => SectorRadius > 0f ? SectorRadius : DEFAULT_JUMP_POINT_DISTANCE;

    /// <summary>
    /// The whole squared map distance between this sector and the client's; -1 without a client
    /// sector.
    /// </summary>
    public int DistanceSquaredFromMyPosition =>
        ClientSector == null ? -1 : Mathf.RoundToInt((MapPosition - ClientSector.MapPosition).sqrMagnitude);

    /// <summary>
    /// The exit toward the target sector: on this sector's rim in the target's map direction; for
    /// this sector itself (or one in the same map place) the sector's entry point.
    /// </summary>
    public JumpPoints GetBestJumpPoint(GameSessionSector target, string factionName)
    {
        Vector3 direction = target != null ? target.MapPosition - MapPosition : Vector3.zero;
        if (target == null || target == this || direction == Vector3.zero)
            return new JumpPoints(this, target, EntryPosition);
        return new JumpPoints(this, target, direction.normalized * JumpPointDistance);
    }

    /// <summary>
    /// The exit of a void jump toward the target: within this sector a void jump goes to the
    /// sector's entry point; toward another sector it leaves like an impulse jump.
    /// </summary>
    public JumpPoints GetBestVoidJumpPoint(GameSessionSector target, string factionName)
    {
        return GetBestJumpPoint(target, factionName);
    }

    public JumpPoints GetBestJumpPointToMatchSectorDistances(GameSessionSector target, string factionName)
    {
        return GetBestJumpPoint(target, factionName);
    }

    public JumpPoints GetBestVoidJumpPointToMatchSectorDistances(GameSessionSector target, string factionName)
    {
        return GetBestVoidJumpPoint(target, factionName);
    }

    /// <summary>
    /// The exit toward the nearest other sector on the map, not the one given (where the ship just
    /// came from); the exit to the given one when there is no other.
    /// </summary>
    public JumpPoints GetBestJumpPrioritizedSector(GameSessionSector current, string factionName)
    {
        var sectors = GameSession.instance != null ? GameSession.instance.Sectors.Values : Enumerable.Empty<GameSessionSector>();
        GameSessionSector best = sectors
            .Where(s => s != null && s != this && s != current)
            .OrderBy(s => (s.MapPosition - MapPosition).sqrMagnitude)
            .FirstOrDefault();
        return GetBestJumpPoint(best ?? current, factionName);
    }

    public Vector3 GetJumpPointPosition(GameSessionSector target, string factionName)
    {
        return GetBestJumpPoint(target, factionName).jumpPointPosition;
    }

    /// <summary>
    /// This sector's own exit to where the given exit leads.
    /// </summary>
    public JumpPoints GetJumpPointPosition(JumpPoints jumpPoint)
    {
        if (jumpPoint == null || jumpPoint.Origin == this)
            return jumpPoint;
        return GetBestJumpPoint(jumpPoint.Sector, null);
    }

    /// <summary>
    /// True when a ship of another faction than the craft's is within the jump point radius of the
    /// exit.
    /// </summary>
    public bool TooCloseToEnemySpaceCraftIndexed(SpaceCraft craft, JumpPoints jumpPoint)
    {
        if (craft == null || jumpPoint == null)
            return false;
        float radiusSquared = SpaceManager.JumpPointRadius * SpaceManager.JumpPointRadius;
        return spaceCraft.Any(other => other != null && other != craft && other.FactionName != craft.FactionName
            && (other.Position - jumpPoint.jumpPointPosition).sqrMagnitude <= radiusSquared);
    }

    /// <summary>
    /// A position given in the other sector, near its exit toward this one, as the same place near
    /// this sector's exit toward it: where a ship jumping from there comes out.
    /// </summary>
    public Vector3 ConvertFrom(GameSessionSector from, Vector3 position)
    {
        if (from == null || from == this)
            return position;
        return GetJumpPointPosition(from, null) + (position - from.GetJumpPointPosition(this, null));
    }

    /// <summary>
    /// True while nothing may jump into this sector.
    /// </summary>
    public bool TargetBlackedOut(SpaceCraft craft)
    {
        return IsBlackedOut;
    }

    /// <summary>
    /// Where ships enter the sector: its definition's entry point, else its centre.
    /// </summary>
    public Vector3 EntryPosition => Definition != null && Definition.PlayerShipEnterPoint != null ? Definition.PlayerShipEnterPoint.Position : Vector3.zero;
}
