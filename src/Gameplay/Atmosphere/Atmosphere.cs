using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Ship;
using Gameplay.SpacePlatforms;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public partial class Atmosphere : RoomCollectionMonoBehaviour
	{
		public static AtmosphereType s_debugView;

		/// <summary>
		/// Full pressure, in pascals: one standard atmosphere. Pressures are read against it.
		/// </summary>
		public const float MAX_PRESSURE = 101325f;

		/// <summary>
		/// The temperature of open space, in kelvin.
		/// </summary>
		public const float SPACE_TEMPERATURE = 2.7f;

		public DictionarySerializable<Room, AtmosphereValues> RoomAtmospheres;

		public List<AtmosphereValues>                                  _buffer             = new List<AtmosphereValues> { default, default, default };
		public List<(Room, Atmosphere.EAtmosphereValueTypes, float)> _pressureChangeList = new List<(Room, Atmosphere.EAtmosphereValueTypes, float)>();

		/// <summary>
		/// The object whose RoomCollection this atmosphere serves; its own object when unset.
		/// </summary>
		[SerializeField] public Transform roomCollectionParent;

		public Transform RoomCollectionParent => this.roomCollectionParent != null ? this.roomCollectionParent : this.transform;

		/// <summary>
		/// The platform that the served room collection is connected to, or null.
		/// </summary>
		public SpacePlatform PlatformResolved
		{
			get
			{
				RoomCollection roomCollection = this.RoomCollectionParent.GetComponent<RoomCollection>();
				return roomCollection != null ? roomCollection.ConnectedSpacePlatform : null;
			}
		}

		public DictionarySerializable<Room, AtmosphereValues> Atmospheres
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.RoomAtmospheres;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDrawGizmos()
		{
			#if UNITY_EDITOR
			foreach (RoomCollection rc in RoomCollection.s_roomCollections)
			{
				if (UnityEditor.Selection.activeObject == rc)
				{
					foreach (Room room in rc.Rooms)
					{
						AtmosphereValues atmosphericValues = this.GetAtmosphereValues(room);
						Gizmos.color = AtmosphereUtility.GetDebugColor(atmosphericValues, Atmosphere.s_debugView);
						Gizmos.DrawCube(room.Center, room.Size);

						UnityEditor.Handles.color = Color.white;
						UnityEditor.Handles.Label(room.Center, $"{atmosphericValues.ToString()}");
					}
				}
			}
			#endif
		}

		[ContextMenu("Refresh Room Collection")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RefreshRoomCollection()
		{
			foreach (RoomCollection rc in RoomCollection.s_roomCollections)
			{
				this.CheckRoomDictionary(rc);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckRoomDictionary(RoomCollection roomCollection)
		{
			foreach (Room room in roomCollection.Rooms)
			{
				this.GetAtmosphereValues(room);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AtmosphereValues GetAtmosphereValues(Room room) => this.GetOrAddAtmosphereValues(room);

		/// <summary>
		/// The mean temperature (K) of the rooms; setting it moves every room by the same amount.
		/// </summary>
		public float Temperature
		{
			get => this.MeanOf(v => v.Temperature);
			set => this.ShiftAll(value - this.Temperature, (v, d) => { v.Temperature += d; return v; });
		}

		/// <summary>
		/// The mean pressure (Pa) of the rooms; setting it moves every room by the same amount.
		/// </summary>
		public float Pressure
		{
			get => this.MeanOf(v => v.Pressure);
			set => this.ShiftAll(value - this.Pressure, (v, d) => { v.Pressure += d; return v; });
		}

		/// <summary>
		/// The mean oxygen share of the rooms in percent; setting it moves every room by the same
		/// amount.
		/// </summary>
		public float OxygenPercentage
		{
			get => this.MeanOf(v => v.Oxygen) * 100f;
			set => this.ShiftAll((value - this.OxygenPercentage) / 100f, (v, d) => { v.Oxygen += d; return v; });
		}

		private float MeanOf(System.Func<AtmosphereValues, float> read)
		{
			if (this.RoomAtmospheres == null || this.RoomAtmospheres.Count == 0)
			{
				return 0f;
			}
			float sum = 0f;
			foreach (DictionarySerializable<Room, AtmosphereValues>.Pair pair in this.RoomAtmospheres.Pairs)
			{
				sum += read(pair.Value);
			}
			return sum / this.RoomAtmospheres.Count;
		}

		private void ShiftAll(float delta, System.Func<AtmosphereValues, float, AtmosphereValues> shift)
		{
			if (this.RoomAtmospheres == null)
			{
				return;
			}
			foreach (DictionarySerializable<Room, AtmosphereValues>.Pair pair in this.RoomAtmospheres.Pairs)
			{
				pair.Value = shift(pair.Value, delta);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAtmosphereValues(Room room, AtmosphereValues atmosphereValues)
		{
			if (room.RoomCollection == this.RoomCollectionParent.GetComponent<RoomCollection>())
			{
				if (this.RoomAtmospheres.ContainsKey(room))
				{
					this.RoomAtmospheres[room] = atmosphereValues;
				}
				else
				{
					this.RoomAtmospheres.Add(room, atmosphereValues);
				}
			}
			else
			{
				Debug.LogError($"Attempted to set atmosphere values on room {room.name} that is not associated with this atmosphere.");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RoomsInitialize(RoomCollection roomCollection) { this.CheckRoomDictionary(roomCollection); }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RoomsShutdown(RoomCollection roomCollection) { }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void RoomsUpdate(RoomCollection roomCollection)
		{
			SpacePlatform spacePlatform = this.PlatformResolved;
			if (spacePlatform != null)
			{
				// Each update's drafts start from still air, so a draft ends once the rooms even out.
				foreach (Room room in roomCollection.Rooms)
				{
					AtmosphereValues values = this.GetAtmosphereValues(room);
					values.Clear();
					this.SetAtmosphereValues(room, values);
				}

				foreach (RoomPortal portal in roomCollection.Portals)
				{
					if (portal.RoomConnections.Count == 2)
					{
						try
						{
							Room roomA = portal.RoomConnections[0];
							Room roomB = portal.RoomConnections[1];

							AtmosphereValues atmosphereValuesA = this.GetAtmosphereValues(roomA);
							AtmosphereValues atmosphereValuesB = this.GetAtmosphereValues(roomB);

							this._buffer[0] = atmosphereValuesA;
							this._buffer[2] = atmosphereValuesB;

							AtmosphereValues bufferValuesA = this._buffer[0];
							AtmosphereValues bufferValuesB = this._buffer[2];

							this.EqualizeRooms(atmosphereValuesB, ref bufferValuesA, roomA, roomB, portal);
							this.EqualizeRooms(atmosphereValuesA, ref bufferValuesB, roomB, roomA, portal);

							this._buffer[0] = bufferValuesA;
							this._buffer[2] = bufferValuesB;

							this._buffer[1] = AtmosphereValues.Lerp(this._buffer[0], this._buffer[2], 0.5f);
							this._buffer[0] = AtmosphereValues.Lerp(this._buffer[0], this._buffer[1], portal.Opening);
							this._buffer[2] = AtmosphereValues.Lerp(this._buffer[2], this._buffer[1], portal.Opening);
							// The blend does not carry the force, so each room keeps the draft just computed.
							AtmosphereValues blendedA = this._buffer[0];
							AtmosphereValues blendedB = this._buffer[2];
							blendedA.AtmosphericForce = bufferValuesA.AtmosphericForce;
							blendedB.AtmosphericForce = bufferValuesB.AtmosphericForce;
							this._buffer[0] = blendedA;
							this._buffer[2] = blendedB;

							this.SetAtmosphereValues(roomA, this._buffer[0]);
							this.SetAtmosphereValues(roomB, this._buffer[2]);
						}
						catch (Exception e)
						{
							Debug.LogError($"Error in Atmosphere.PlatformUpdate: {e.Message}");
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LateUpdate() => this._pressureChangeList.Clear();


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void EqualizeRooms(AtmosphereValues atmosphereValuesB, ref AtmosphereValues bufferValuesA, Room roomA, Room roomB, RoomPortal portal)
		{
			// Air flows from room A through the portal towards room B as far as A's pressure is the
			// higher, in proportion to the opening; a fully open portal to vacuum gives 1 m/s.
			Vector3 towardsPortal = portal.transform.position - roomA.transform.position;
			float pressureDelta = (bufferValuesA.Pressure - atmosphereValuesB.Pressure) / MAX_PRESSURE;
			bufferValuesA.AddAtmosphericForce(towardsPortal.normalized * (pressureDelta * portal.Opening));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AtmosphereValues GetOrAddAtmosphereValues(Room room)
		{
			if (room.RoomCollection == this.RoomCollectionParent.GetComponent<RoomCollection>())
			{
				if (this.RoomAtmospheres.TryGetValue(room, out AtmosphereValues atmosphericState))
				{
					return atmosphericState;
				}
				else
				{
					AtmosphereValues state = new AtmosphereValues
					{
						Oxygen = 0f, Pressure = 0f, Temperature = 0f,
					};
					this.RoomAtmospheres.Add(room, state);
					return state;
				}
			}

			Debug.LogError($"Attempted to get atmosphere values on room {room} that is not associated with this atmosphere.");
			return default;
		}

		public enum EAtmosphereValueTypes
		{
			Oxygen,
			Pressure,
			Temperature,
		}
	}
}
