/*
 * Debug helper: the minus and equals keys choose a room index in the atmosphere's collection, and
 * the label properties show that choice.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public class AtmosphereTest : MonoBehaviour
	{
		public Atmosphere Atmosphere;
		public int DEBUG_RoomIdx;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// Unity calls Reset when the component is added or reset in the editor; it picks up
			// the Atmosphere on the same object.
			this.Atmosphere = this.gameObject.GetComponent<Atmosphere>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update()
		{
			if (UnityEngine.Input.GetKeyDown(KeyCode.Minus))
			{
				// The index stays between 0 and the last room index: at 0, minus keeps it at 0,
				// and with three rooms, equals stops at 2.
				this.DEBUG_RoomIdx = Mathf.Max(this.DEBUG_RoomIdx - 1, 0);
			}
			else if (UnityEngine.Input.GetKeyDown(KeyCode.Equals))
			{
				this.DEBUG_RoomIdx = Mathf.Min(this.DEBUG_RoomIdx + 1, this.Atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms.Length - 1);
			}
		}

		/// <summary>
		/// Both helpers pass the selected index and fixed oxygen and pressure values to
		/// DEBUG_SetAir.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DEBUG_EmptyOxygen() => this.DEBUG_SetAir(this.DEBUG_RoomIdx, 0f * 0.001f,                           0f);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DEBUG_FillOxygen() => this.DEBUG_SetAir(this.DEBUG_RoomIdx, 0.000001f,                      1f);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DEBUG_SetAir(int roomIdx, float newOxygen, float newPressure)
		{
		}

		/// <summary>
		/// The labels show the index one-based over the room count: index 0 with four rooms reads
		/// 1/4.
		/// </summary>
		public string DEBUG_EmptyButtonText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => $"Remove Air {this.DEBUG_RoomIdx + 1}/{this.Atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms.Length}";
		}

		public string DEBUG_FillButtonText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => $"Fill Air {this.DEBUG_RoomIdx + 1}/{this.Atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms.Length}";
		}

		public string DEBUG_RoomTargetText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => $"Set Target Room: {this.DEBUG_RoomIdx + 1}/{this.Atmosphere.RoomCollectionParent.GetComponent<RoomCollection>().Rooms.Length}";
		}
	}
}
