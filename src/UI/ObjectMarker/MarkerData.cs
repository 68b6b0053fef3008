using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// What a name or threat marker shows: the actor's name, the transform it follows, how far
    /// above it the marker sits, and the player it belongs to, if any.
    /// </summary>
    public class MarkerData
    {
        public string ActorName;
        public Transform Transform;
        public float HeightOffset;
        public SYSALIN.Game.Player.Player PlayerData;

    }
}
