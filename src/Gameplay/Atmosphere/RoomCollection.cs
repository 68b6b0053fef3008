/*
 * Groups rooms and the portals between them, and drives the systems attached to the group, such as
 * Atmosphere. Enabling reloads and initialises every system, then registers the collection in a
 * static list; disabling unregisters it. Each FixedUpdate hands the collection to every system's
 * RoomsUpdate in array order. Query helpers find the room a point or sphere falls in, testing box
 * rooms against their signed-distance data and sphere rooms against their bounds.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Gameplay.SpacePlatforms;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Serialization;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// Defines a space within the environment.
	/// </summary>
	public partial class RoomCollection : MonoBehaviour
	{
		/// <summary>
		/// corresponding parent that systems are associated with. 
		/// </summary>
		public Transform RoomCollectionParent;

		/// <summary>
		/// Every enabled collection, added in OnEnable and removed in OnDisable; Atmosphere walks
		/// this list for its gizmos and refresh.
		/// </summary>
		public static readonly List<RoomCollection> s_roomCollections = new List<RoomCollection>();

		/// <summary>
		/// The platform that this room collection is connected to.
		/// </summary>
		public SpacePlatform ConnectedSpacePlatform;

		/// <summary>
		/// An array of rooms that made up this space.
		/// </summary>
		[FormerlySerializedAs("rooms")] public Room[] Rooms = default;
		
		/// <summary>
		/// An array of portals that connect the rooms. All portals are assumed to connected 2 rooms.
		/// </summary>
		[FormerlySerializedAs("portals")] public RoomPortal[] Portals = default;
		
		/// <summary>
		/// Systems that share this collection's rooms; the same array feeds the initialise,
		/// validate and update calls, and FindRoomCollectionMonoBehaviour searches it.
		/// </summary>
		public RoomCollectionMonoBehaviour[] _roomCollectionSystems;

		public Bounds _bounds;

		public Transform RoomCollectionParentResolved
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.RoomCollectionParent != null ? this.RoomCollectionParent : this.transform;
		}

		public Bounds Bounds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._bounds;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._bounds = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDrawGizmosSelected()
		{
			this.RecalculateBounds();
			Gizmos.color = Color.white;
			Gizmos.DrawWireCube(this.Bounds.center, this.Bounds.size);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnable()
		{
			// Systems are initialised before the collection joins the shared list; OnDisable
			// removes it again, so an enable-disable cycle leaves one entry.
			this.ReInitializeAll();
			
			s_roomCollections.Add(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDisable()
		{
			s_roomCollections.Remove(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FixedUpdate()
		{
			foreach (RoomCollectionMonoBehaviour atmosphericComponent in this._roomCollectionSystems)
			{
				atmosphericComponent.RoomsUpdate(this);
			}
		}

		#region Atmosphere System

		/// <summary>
		/// Looks for a room collection system of the given type.
		/// </summary>
		/// <typeparam name="T"> a type inheriting from RoomCollectionMonoBehaviour </typeparam>
		/// <returns> the discovered RoomCollectionMonoBehaviour </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public T FindRoomCollectionMonoBehaviour<T>() where T : RoomCollectionMonoBehaviour
		{
			// The first system of type T in array order, or null when none matches.
			return this._roomCollectionSystems.OfType<T>().FirstOrDefault();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReInitializeAll()
		{
			// ReLoad runs before the systems, so they initialise against the reloaded state;
			// Atmosphere uses this call to add zeroed entries for rooms it lacks.
			this.ReLoad();
			foreach (RoomCollectionMonoBehaviour atmosphericComponent in this._roomCollectionSystems)
			{
				atmosphericComponent.RoomsInitialize(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReInitializeTracked()
		{
			this.ReLoad();
			foreach (RoomCollectionMonoBehaviour atmosphericComponent in this._roomCollectionSystems)
			{
				atmosphericComponent.RoomsInitialize(this);
			}
		}

		/// <summary>
		/// Call this when something moved, something became connected/disconnected, or something was added/deleted.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ReConnectPortal(RoomPortal portal)
		{
			// The search uses the portal's current Opening; if it finds nothing, both lists become
			// null rather than empty.
			if (this.SearchForPortalConnections(portal, portal.Opening, out List<Room> newRooms, out List<float3> newPoints))
			{
				portal.RoomConnections     = newRooms;
				portal.RoomConnectionPoints = newPoints;
			}
			else
			{
				portal.RoomConnections      = null;
				portal.RoomConnectionPoints = null;
			}
		}

		#region Query Tools

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Room FindRoomAtPoint(RoomPoint roomPoint)
		{
			// Uses the point's own radius as the search radius.
			if (this.FindRoomAtPoint(roomPoint.transform.position, roomPoint.radius) is { } room)
			{
				return room;
			}

			return null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Room FindRoomAtPoint(RoomPoint roomPoint, float searchRadius)
		{
			if (this.FindRoomAtPoint(roomPoint.transform.position, searchRadius) is { } room)
			{
				return room;
			}

			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Room FindRoomAtPoint(Vector3 position, float searchRadius = 0.25f)
		{
			// Rooms are tested in array order and the first hit wins, so where rooms overlap, the
			// earlier one is returned. The default radius is 0.25.
			foreach (Room room in this.Rooms)
			{
				if (this.RoomSphereIntersect(room, position, searchRadius, out _))
				{
					return room;
				}
			}

			return null;
		}
		#endregion
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RebuildConnections()
		{
			// Every portal is reconnected first, so the full reinitialise sees the new
			// connections.
			foreach (RoomPortal portal in this.Portals)
			{
				this.ReConnectPortal(portal);
			}
			this.ReInitializeAll();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool RoomSphereIntersect(Room room, Vector3 worldspacePoint, float radius, out Vector3 hitPoint)
		{
			// Box rooms are tested in the room's local space, matching their signed-distance data.
			// Sphere rooms are tested in world space, using the bounds center and the x extent as
			// radius. Any other kind throws ArgumentOutOfRangeException.
			switch (room.ColliderType)
			{
				case ColliderType.AABB:
					Vector3 localPoint = room.transform.InverseTransformPoint(worldspacePoint);
					return SDFRaymarching.SphereBoxIntersect(localPoint, radius, room.GetMeshRepresentation(), out hitPoint);
				case ColliderType.Sphere:  return SolarMath.SphereSphereIntersect(worldspacePoint, radius, room.Bounds.center,                    room.Bounds.extents.x, out hitPoint);
				default:                                   throw new System.ArgumentOutOfRangeException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RecalculateBounds()
		{
		}

		#endregion

		#region Unity Editor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnValidate()
		{
			// Unity calls OnValidate in the editor when the component loads or changes in the
			// inspector; here the systems are reinitialised without a ReLoad.
			foreach (RoomCollectionMonoBehaviour atmosphericComponent in this._roomCollectionSystems)
			{
				atmosphericComponent.RoomsInitialize(this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"room collection: {this.name}";
		}
		#endregion
	}
}
