using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// A room point as a place on its platform's room grid, and a point owned by an object that
    /// connects it to its room.
    /// </summary>
    public partial class RoomPoint
    {
        /// <summary>
        /// The point's cell coordinates on the platform's room grid (grid x and grid z).
        /// </summary>
        public float X;
        public float Y;

        /// <summary>
        /// The object the point belongs to, and the transform it sits at.
        /// </summary>
        public Object Owner;
        public Transform Anchor;

        public bool IsConnected { get; private set; }

        public RoomPoint()
        {
        }

        /// <summary>
        /// A point of the owner at the anchor, held in the given room until it connects.
        /// </summary>
        public RoomPoint(Room room, Object owner, Transform anchor)
        {
            _cachedRoom = room;
            Owner = owner;
            Anchor = anchor;
            updateType = ERoomUpdateType.Method;
        }

        /// <summary>
        /// Registers the owner with the point's room, if it has one.
        /// </summary>
        public void Connect()
        {
            IsConnected = true;
            if (_cachedRoom != null && Owner != null)
            {
                _cachedRoom.RegisterObject(Owner);
            }
        }

        /// <summary>
        /// The point's cell in the grid's plane, moved by the offset.
        /// </summary>
        public static Vector3 operator +(RoomPoint point, Vector3 offset)
        {
            return new Vector3(Mathf.Floor(point.X), 0f, Mathf.Floor(point.Y)) + offset;
        }
    }
}
