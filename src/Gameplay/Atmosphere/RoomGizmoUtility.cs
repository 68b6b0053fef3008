/*
 * Draws room outlines and colored shapes as gizmos from the values stored on each Room, so it must
 * run inside Unity's gizmo drawing callbacks. Box rooms are drawn as the edges of the box spanned
 * by the stored center and the bounds' extents. Sphere rooms use the bounds center with the x
 * extent as radius. A room of any other kind draws nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.Atmosphere
{
	public static class RoomGizmoUtility
	{
		/// <summary>
		/// Draws in whatever Gizmos.color is already set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawWireGizmo(Room room)
		{
			switch (room.ColliderType)
			{
				case ColliderType.AABB:
				{
					Vector3 c  = room.Center;
					Vector3 hs = room.Bounds.extents;
					// u is the upper corner and l the lower: center (0, 0, 0) with extents (1, 2,
					// 3) gives u (1, 2, 3) and l (-1, -2, -3).
					Vector3 u  = new Vector3(c.x + hs.x, c.y + hs.y, c.z + hs.z);
					// The front face lies at z = l.z and the back face at z = u.z; four lines
					// trace each rectangle, and four more join their corners along z, twelve edges
					// in all.
					Vector3 l  = new Vector3(c.x - hs.x, c.y - hs.y, c.z - hs.z);
					// front
					Gizmos.DrawLine(new Vector3(u.x, u.y, l.z), new Vector3(l.x, u.y, l.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, l.z), new Vector3(l.x, l.y, l.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, l.z), new Vector3(u.x, l.y, l.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, l.z), new Vector3(u.x, u.y, l.z));
					// back
					Gizmos.DrawLine(new Vector3(u.x, u.y, u.z), new Vector3(l.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, u.z), new Vector3(l.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, u.z), new Vector3(u.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, u.z), new Vector3(u.x, u.y, u.z));
					// sides
					Gizmos.DrawLine(new Vector3(u.x, u.y, l.z), new Vector3(u.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, l.z), new Vector3(l.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, l.z), new Vector3(l.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, l.z), new Vector3(u.x, l.y, u.z));
					break;
				}
				case ColliderType.Sphere:
				{
					// Only the x extent sets the radius, so bounds that are longer on y or z still
					// give a round sphere.
					Gizmos.DrawWireSphere(room.Bounds.center, room.Bounds.extents.x);
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void DrawFilledGizmo(Room room, Color debugColor)
		{
			// Sets the color first, unlike DrawWireGizmo.
			Gizmos.color = debugColor;
			switch (room.ColliderType)
			{
				// Box rooms are still drawn as lines in debugColor, not as solid faces; only
				// sphere rooms come out filled.
				case ColliderType.AABB:
				{
					// The corners are built as in DrawWireGizmo.
					Vector3 c  = room.Center;
					Vector3 hs = room.Bounds.extents;
					Vector3 u  = new Vector3(c.x + hs.x, c.y + hs.y, c.z + hs.z);
					Vector3 l  = new Vector3(c.x - hs.x, c.y - hs.y, c.z - hs.z);
					// top
					Gizmos.DrawLine(new Vector3(u.x, u.y, u.z), new Vector3(l.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, u.z), new Vector3(l.x, u.y, l.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, l.z), new Vector3(u.x, u.y, l.z));
					Gizmos.DrawLine(new Vector3(u.x, u.y, l.z), new Vector3(u.x, u.y, u.z));
					// front
					Gizmos.DrawLine(new Vector3(u.x, u.y, l.z), new Vector3(l.x, u.y, l.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, l.z), new Vector3(l.x, l.y, l.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, l.z), new Vector3(u.x, l.y, l.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, l.z), new Vector3(u.x, u.y, l.z));
					// back
					Gizmos.DrawLine(new Vector3(u.x, u.y, u.z), new Vector3(l.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, u.z), new Vector3(l.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, u.z), new Vector3(u.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, u.z), new Vector3(u.x, u.y, u.z));
					// sides
					Gizmos.DrawLine(new Vector3(u.x, u.y, l.z), new Vector3(u.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, u.y, l.z), new Vector3(l.x, u.y, u.z));
					Gizmos.DrawLine(new Vector3(l.x, l.y, l.z), new Vector3(l.x, l.y, u.z));
					Gizmos.DrawLine(new Vector3(u.x, l.y, l.z), new Vector3(u.x, l.y, u.z));
					break;
				}
				case ColliderType.Sphere:
				{
					// A solid sphere with the same center and radius as the wire version.
					Gizmos.DrawSphere(room.Bounds.center, room.Bounds.extents.x);
					break;
				}
			}
		}
	}
}
