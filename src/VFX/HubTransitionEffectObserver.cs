/*
 * Screen effect applier subclass that adds one serialized effect start time in seconds.
 */
namespace VFX
{
	public class HubTransitionEffectObserver : ScreenEffectApplier
	{
		[UnityEngine.SerializeField]
		public float effectStartSeconds;
	}
}
