using Reese.Math;
using Unity.Mathematics;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	/// <summary>
	/// Where two rooms meet, taking each room as the box of its cached centre and size.
	/// </summary>
	public partial class Room
	{
		/// <summary>
		/// The box that this room and the other share; none when they do not touch. Rooms that only
		/// touch at a face give a box flat along that axis.
		/// </summary>
		public SoloVolumes CalculateIntersections_SimpleAABB(Room other)
		{
			if (other == null)
			{
				return SoloVolumes.None;
			}

			Vector3 min = Vector3.Max(this.Center - this.Size * 0.5f, other.Center - other.Size * 0.5f);
			Vector3 max = Vector3.Min(this.Center + this.Size * 0.5f, other.Center + other.Size * 0.5f);
			if (min.x > max.x || min.y > max.y || min.z > max.z)
			{
				return SoloVolumes.None;
			}

			float3 size = new float3(max.x - min.x, max.y - min.y, max.z - min.z);
			float3 center = new float3((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f, (min.z + max.z) * 0.5f);
			return new SoloVolumes(new Volume(center, size));
		}
	}
}
