using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Gameplay.Atmosphere
{
    /// <summary>
    /// Gathering the collection's rooms, portals and systems from the hierarchy, and finding the
    /// rooms a portal joins.
    /// </summary>
    public partial class RoomCollection
    {
        /// <summary>
        /// Whether the collection runs: the component's enabled flag, as the network syncs it.
        /// </summary>
        public bool IsEnabled
        {
            get => enabled;
            set => enabled = value;
        }

        /// <summary>
        /// Finds the rooms, portals and room systems under the collection again, numbers the
        /// rooms and refits the bounds.
        /// </summary>
        public void ReLoad()
        {
            Rooms = RoomCollectionParentResolved.GetComponentsInChildren<Room>();
            Portals = RoomCollectionParentResolved.GetComponentsInChildren<RoomPortal>();
            _roomCollectionSystems = GetComponents<RoomCollectionMonoBehaviour>();

            for (int i = 0; i < Rooms.Length; i++)
            {
                Rooms[i].RoomIndex = i;
                Rooms[i]._roomCollection = this;
            }

            RecalculateBounds();
        }

        /// <summary>
        /// The rooms whose bounds come within the portal's opening radius, with the closest point
        /// of each; none for a closed portal. True when any room was found.
        /// </summary>
        public bool SearchForPortalConnections(RoomPortal portal, float opening, out List<Room> rooms, out List<float3> points)
        {
            rooms = new List<Room>();
            points = new List<float3>();
            if (portal == null || opening <= 0f || Rooms == null)
            {
                return false;
            }

            Vector3 portalPosition = portal.transform.position;
            foreach (Room room in Rooms)
            {
                if (room == null)
                {
                    continue;
                }

                Vector3 closest = room.Bounds.ClosestPoint(portalPosition);
                if (Vector3.Distance(closest, portalPosition) <= portal.OpeningRadius)
                {
                    rooms.Add(room);
                    points.Add(closest);
                }
            }

            return rooms.Count > 0;
        }
    }
}
