/*
 * Drives a launcher cap animation from a long-press switch: each change in hold progress t sets
 * two animator floats, a time parameter and a reset parameter.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using Interactions;
using UnityEngine;

namespace SYSALIN.Ship.Modules.PayloadLauncher
{
	public class PayloadLauncherCapAnimator : MonoBehaviour
	{
		[SerializeField]
		public LongPressSwitchClicker longPressSwitchClicker;
		[SerializeField]
		public Animator capAnimator;
		
		/// <summary>
		/// Parameter IDs are hashed once and shared by all instances, so updates skip the string
		/// lookup.
		/// </summary>
		public static readonly int TimeVar= Animator.StringToHash("Time");
		public static readonly int TimeToReset= Animator.StringToHash("TimeToReset");

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake() {
			longPressSwitchClicker.OnHoldProgressChange += OnHoldProgressChange;
		}

		/**
		* Unsubscribe from events when object destroyed.
		*/
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDestroy() {
			longPressSwitchClicker.OnHoldProgressChange -= OnHoldProgressChange;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnHoldProgressChange(float t)
		{
			// As the animation is 0-45%, need to change it
			capAnimator.SetFloat(TimeVar, t*0.45f);

			// Example: full progress t = 1 gives Time 0.45 and TimeToReset 1.
			capAnimator.SetFloat(TimeToReset, t);
		}
	}
}
