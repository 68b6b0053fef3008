/*
 * Exposes two UnityEvent fields for the inspector; no code in this class invokes either of them.
 */
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Galaxy.Orbits
{
	public class LifecycleEvents : MonoBehaviour
	{
		public UnityEvent enable;

		public UnityEvent disable;
	}
}
