using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
	/// <summary>
	/// Thruster station that always counts as in use and passes its power state to every booster it
	/// holds.
	/// </summary>
	public class ThrusterStationModule : CellModule
	{
		[SerializeField]
		public ThrusterBooster[] boosters;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Start()
		{
			// The boosters are synced here once at creation, because otherwise they only learn the
			// power state when it changes.
			base.Start();
			
			//update the current power state so the boosters can power at the time of creation
			OnPowerChanged(IsOn);
		}

		//doesn't matter if this module is in use, it gives this ship thrust
		public override bool IsInUse
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnPowerChanged(bool isOn)
		{
			// The boosters array must not be null; an empty array leaves nothing to update.
			for (int i = 0; i < boosters.Length; i++)
			{
				boosters[i].SendChargeState(isOn);
			}
		}
	}
}
