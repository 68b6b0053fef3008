using UnityEngine;

partial class NavigatorVE
{
    /// <summary>
    /// The move direction as this navigator reads it: reversed when the navigator moves inversely.
    /// </summary>
    public Vector2Int InvertOrientation(Vector2Int dir)
    {
        return InverseMove ? -dir : dir;
    }
}
