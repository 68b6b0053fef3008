/*
 * An opening between rooms. Opening, from 0 (closed) to 1 (fully open), scales how far Atmosphere
 * blends the two rooms and how strong the draft is. RoomConnections and RoomConnectionPoints come
 * from the owning RoomCollection's search, or are null when that search finds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Reese.Math;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Atmosphere
{
	public partial class RoomPortal : MonoBehaviour
	{
		[FormerlySerializedAs("opening")]
		[Range(0f, 1f)]
		public float Opening;
		
		public float RoomConnectRadius;
		public float OpeningRadius;

		public List<Room>  RoomConnections;
		public List<float3> RoomConnectionPoints;

		public RoomCollection _atmosphereSystem;
		
		public RoomCollection AtmosphereSystem
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._atmosphereSystem;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._atmosphereSystem = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ConnectPortals()
		{
			// The same search as RoomCollection.ReConnectPortal, run against this portal's own
			// AtmosphereSystem.
			if (this.AtmosphereSystem.SearchForPortalConnections(this, this.Opening, out List<Room> rooms, out List<float3> points))
			{
				this.RoomConnections     = rooms;
				this.RoomConnectionPoints = points;
			}
			else
			{
				this.RoomConnections      = null;
				this.RoomConnectionPoints = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float OpeningSize()
		{
			// Only a portal that joins exactly two rooms has a size; any other count gives 0.
			switch (this.RoomConnections.Count)
			{
				case 2:
				{
					Room        r0            = this.RoomConnections[0];
					Room        r1            = this.RoomConnections[1];
					SoloVolumes intersections = r0.CalculateIntersections_SimpleAABB(r1);

					switch (intersections.Length)
					{
						case 0:  return 0;
						// Any nonzero number of overlaps uses the first one; the x and y of its
						// size go through Axis() to give the result.
						default: // case 1
						{
							Reese.Math.Volume intersection = intersections[0];
							float             s            = intersection.size.xy.Axis();
							return s;
						}
					}
				}

				default: return 0;
			}
		}

		#region Unity Editor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return $"room portal: {this.name}";
		}
		#endregion
	}
}
