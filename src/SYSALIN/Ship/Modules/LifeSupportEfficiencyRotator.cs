using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
	/// <summary>
	/// Scales a rotating visual with life-support warp efficiency and turns it on or off with
	/// module power.
	/// </summary>
	public class LifeSupportEfficiencyRotator : MonoBehaviour
	{
		[SerializeField]
		public LifeSupportModule lifeSupportModule;
		[SerializeField]
		public LocalRotateOverTime localRotateOverTime;
		[SerializeField]
		public float effectMultiplier;
		
		public float _defaultRotationSpeed;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			lifeSupportModule.OnPowerStateChanged+= OnPowerStateChange;

			// The speed is captured once at Start, and every later speed is computed from this
			// base.
			_defaultRotationSpeed= localRotateOverTime.RotationSpeed;
		}
		
		//toggle the rotation off/on but keep the event updated so it can accelerate properly once in warp
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPowerStateChange(bool isOn)
		{
			localRotateOverTime.enabled= isOn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Update()
		{
			//accelerate rotation speed while in warp for a slight simulated visual warp-up time
			localRotateOverTime.RotationSpeed= _defaultRotationSpeed + ( _defaultRotationSpeed * ( lifeSupportModule.WarpEfficiency * effectMultiplier) );
		}
	}
}
