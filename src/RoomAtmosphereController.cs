using Gameplay.Atmosphere;
using UnityEngine;

/// <summary>
/// The rooms of a space platform, each with its own atmosphere; finds the room a point is in.
/// </summary>
public class RoomAtmosphereController : MonoBehaviour
{
    /// <summary>
    /// The room the point belongs to; null for a point in no room.
    /// </summary>
    public Room Get(RoomPoint point)
    {
        return point != null ? point._cachedRoom : null;
    }
}
