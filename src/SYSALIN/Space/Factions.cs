using UnityEngine;

namespace SYSALIN.Space
{
	public static class Factions
	{
		/// <summary>
		/// Plain int IDs; 0 is neutral.
		/// </summary>
		public const int NEUTRAL_ID = 0;
		public const int METEM_ID = 1;
		public const int REMNANT_ID = 2;
		public const int HOLLOWS_ID = 3;
		public const int SCAVENGERS_ID = 4;

		/// <summary>
		/// The faction that spawned NPCs and their fire take: 8, the hostile faction that
		/// OrbitObject's faction rules set against 9.
		/// </summary>
		public const int SPAWN_NPC = 8;
	}
}
