using UnityEngine;
using UnityEngine.Events;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Modules.Weapons.SpacecraftTurrets
{
	/// <summary>
	/// Relays the turret's PoweredStateChanged into separate inspector events for the powered and
	/// unpowered cases.
	/// </summary>
	public class TurretPowerEvents : MonoBehaviour
	{
		[SerializeField] public Turret turret;
		public UnityEvent OnPowered;
		public UnityEvent OnUnpowered;

//The inspector was having trouble recognizing which events to drag into the cs because at some point in the process within this script's lifecycle the var becomes null
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset()
		{
			// Reset runs in the editor, so this only fills the reference when it is still empty
			// and keeps any assigned turret.
			if (turret == null)
			{
				turret = GetComponent<Turret>();
			}
			
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEnable()
		{
			// Subscribing in OnEnable and removing in OnDisable keeps exactly one handler per
			// enabled period; turret must be set before enabling.
			turret.PoweredStateChanged += PowerStateChanged;
			Debug.Log("HOW MANY TIMES ENABLED: ");

		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void PowerStateChanged(bool isPowered)
		{
			if (isPowered)
			{
				OnPowered.Invoke();
			}
			else
			{
				OnUnpowered.Invoke();
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDisable()
		{
			turret.PoweredStateChanged -= PowerStateChanged;
		}

	}
}
