/*
 * Component with settings for toggling children over a cycle: start and end states, cycle time,
 * restart on enable and a once-only flag. It also holds a current active flag and a timer.
 */
namespace VFX
{
	public class ToggleChildrenOverTime : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		public bool childrenEndDisabled;
		[UnityEngine.SerializeField]
		public bool childrenStartActive;
		[UnityEngine.SerializeField]
		public float cycleTime;
		[UnityEngine.SerializeField]
		public bool restartOnEnable;
		[UnityEngine.SerializeField]
		public bool toggleOnce;

		public bool _childrenAreActive;

		public float _timer;
	}
}
