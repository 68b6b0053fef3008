/*
 * A serializable input prompt: its interaction type (none, press, hold or tap), its key and
 * description text, and an optional gamepad input path.
 */
using System;

namespace Client.Player.Interactions
{
	[Serializable]
	public class InteractionDescription
	{
		public enum EInteractionType : byte
		{
			None, Press, Hold, Tap
		}

		public EInteractionType InteractionType;
		public DefaultableLocalizedString Key;
		public DefaultableLocalizedString Description;

		public bool usingGamepadOverride;
		public string inputPath;
	}
}
