/*
 * Describes one room volume by its Collider. GetValuesFromCollider copies the world bounds,
 * center, size and a collider kind into serialized fields, which gizmos, Volume and
 * RoomCollection's intersection tests then read without touching the collider. Box rooms also
 * carry signed-distance data through _sdfData for those tests. Assigning RoomCollection reloads
 * both the collection being left and the one joined.
 */
using System.Collections.Generic;
using SYSALIN.Graphics;
using Gameplay.Tags;
using Gameplay.SpacePlatforms;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Atmosphere
{
	[RequireComponent(typeof(Collider))]
	public partial class Room : MonoBehaviour
	{
		[FormerlySerializedAs("occlusionZoneType")] public OcclusionZoneType OcclusionZoneType;

		[FormerlySerializedAs("inSpace")] public bool InSpace;

		[SerializeField] public Bounds _bounds;

		/// <summary>
		/// Stored product of _size from the last capture; Volume recomputes it live.
		/// </summary>
		[SerializeField] public float   _volume;
		[SerializeField] public Vector3 _center;
		[SerializeField] public Vector3 _size;
		[SerializeField] public ColliderType _colliderType;
		public MeshRepresentation _sdfData;
		
		public RoomCollection _roomCollection;

		public List<RoomPortal> PortalConnections;
		public Vector3[]        _volumeProbePoints;

		public Dictionary<RoomPortal, Vector3> PortalConnectionPoints;

		public int RoomIndex;

		#region Properties

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsColliderNotTrigger()
		{
			Collider thisCollider = this.GetComponent<Collider>();

			// True only when a Collider exists and is not a trigger.
			return thisCollider != null && !thisCollider.isTrigger;
		}
		
		public RoomCollection RoomCollection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._roomCollection;

			// The old collection reloads while this room still points to it, and the new one
			// reloads after the switch; reassigning the same collection reloads it twice.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Deregister my old parent
				if (this._roomCollection != null)
				{
					this._roomCollection.ReLoad();
				}
				
				this._roomCollection = value;

				if (value != null)
				{
					//Register my new parent
					this._roomCollection.ReLoad();
				}
			}
		}
		
		/// <summary>
		/// Box volume from the stored world-space size: size (4, 3, 5) gives 60.
		/// </summary>
		public float Volume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._size.x * this._size.y * this._size.z;
		}

		public Bounds Bounds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._bounds;
		}

		public Vector3[] VolumeProbePoints
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._volumeProbePoints;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._volumeProbePoints = value;
		}
		
		public ColliderType ColliderType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._colliderType;
		}

		public Vector3 Center
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._center;
		}

		public Vector3 Size
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._size;
		}

		#endregion
		
		#region Functions

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PlayerEnter(GameObject playerGO)
		{
		}

		#region builtin

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnable() { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDisable()
		{
		}

		#endregion

		#endregion Functions
		
		

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MeshRepresentation GetMeshRepresentation() => this._sdfData;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BBox GetEncapsulatedBounds(Matrix4x4 mat)
		{
			// Only the min and max corners of the signed-distance bounds go through mat to form
			// the BBox.
			return new BBox(mat.MultiplyPoint(this._sdfData._sdfData.Bounds.Min), mat.MultiplyPoint(_sdfData._sdfData.Bounds.Max));
		}

		#region Editor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEditorInit()
		{
			// This check sees the kind stored by the previous capture, since GetValuesFromCollider
			// runs after it.
			if (this.ColliderType == ColliderType.Sphere)
			{
				Debug.LogError("Room has a sphere type collider. That is not supported. please change to an AABB.");
			}
			
			this.GetValuesFromCollider();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GetValuesFromCollider()
		{
			Collider myCollider = this.GetComponent<Collider>();
			// collider.bounds is the world-space box, so the stored values follow the object's
			// transform at capture time and do not change when it later moves.
			this._bounds   = myCollider.bounds;
			this._center   = myCollider.bounds.center;
			this._size     = myCollider.bounds.size;
			// Volume reads _size, so it is stored once the new size is in.
			this._volume   = this.Volume;
			// Any collider that is not a BoxCollider, such as a CapsuleCollider, is recorded as
			// Sphere.
			this._colliderType = myCollider is BoxCollider ? ColliderType.AABB : ColliderType.Sphere;
		}

		#endregion
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"room: {this.name}";
		}
	}
}
