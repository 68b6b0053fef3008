using UnityEngine;

namespace SYSALIN
{
	public static partial class Debug
	{
		/// <summary>
		/// Debug lines drawn in the scene view.
		/// </summary>
		public static class Draw
		{
			public static void Ray(Vector3 start, Vector3 direction, Color color = default)
			{
				UnityEngine.Debug.DrawRay(start, direction, color == default ? Color.white : color);
			}
		}
	}
}
