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
	public class ShipHull : MonoBehaviour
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
