using UnityEngine;

/// <summary>
/// The void at one place of the session's grid of sectors: the sectors a jump from it leads back
/// to.
/// </summary>
public class GameVoid
{
    public readonly Vector3Int Coordinates;

    /// <summary>
    /// The sector one step back on every axis; null until set.
    /// </summary>
    public GameSessionSector PreviousSector;

    /// <summary>
    /// The sector one step back on the vertical axis only; null until set.
    /// </summary>
    public GameSessionSector PreviousVerticallyAlignedSector;

    public GameVoid(Vector3Int coordinates)
    {
        Coordinates = coordinates;
    }
}
