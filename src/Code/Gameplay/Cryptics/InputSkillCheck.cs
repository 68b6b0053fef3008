/*
 * A skill-check window, bounded by a lower and an upper end.
 */
using System;

namespace Code.Gameplay.Cryptics
{
	[System.Serializable]
	public class InputSkillCheck
	{
		public float LowerEnd;
		public float UpperEnd;
	}
}
