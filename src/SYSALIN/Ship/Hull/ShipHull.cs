using Gameplay.Atmosphere;
using SYSALIN.Space;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Hull
{
	/// <summary>
	/// Finds the owning ship on the same object and the room collection among its children when it
	/// starts.
	/// </summary>
	public partial class ShipHull : MonoBehaviour
	{
		public RoomCollection roomCollection;
		public PlayerControlledShip ship;

		public RoomCollection RoomCollection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => roomCollection;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => roomCollection = value;
		}

		public PlayerControlledShip Ship
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => ship;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ship = value;
		}

		/// <summary>
		/// Parts of other objects that stay with this hull when it is rebuilt.
		/// </summary>
		public readonly System.Collections.Generic.List<Transform> PreservedElements = new System.Collections.Generic.List<Transform>();

		/// <summary>
		/// Keeps <paramref name="element"/> with the hull, or lets it go again.
		/// </summary>
		public void AddElementToPreserve(Transform element, bool preserve)
		{
			if (element == null) return;
			PreservedElements.Remove(element);
			if (preserve)
			{
				PreservedElements.Add(element);
			}
		}

		/// <summary>
		/// The silhouette the hull shows on the crew's displays.
		/// </summary>
		public int Silhouette;

		/// <summary>
		/// The core system sockets of this hull.
		/// </summary>
		public System.Collections.Generic.List<CarryablesSocket> CoreSystemSockets => CarryablesSocket.GetCarryablesFixedSockets(gameObject);

		/// <summary>
		/// How whole the hull is, from the ship's hit points: above two thirds intact, above one
		/// third damaged, else critical.
		/// </summary>
		public HullIntegrity Integrity
		{
			get
			{
				var owner = ship != null ? ship : GetComponentInParent<PlayerControlledShip>();
				if (owner == null || owner.MaxHitPointsValue <= 0) return HullIntegrity.Intact;
				var fraction = owner.HitPoints / owner.MaxHitPointsValue;
				if (fraction > 2f / 3f) return HullIntegrity.Intact;
				return fraction > 1f / 3f ? HullIntegrity.Damaged : HullIntegrity.Critical;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			Ship = gameObject.GetComponent<PlayerControlledShip>(); //The ship itself (which has the abstractship inside it)

			// Takes the first RoomCollection found among the children, with this object included
			// in the search.
			RoomCollection = GetComponentInChildren<RoomCollection>();
         
		}
	}

}
