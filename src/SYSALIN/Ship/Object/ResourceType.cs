/*
 * The resource kinds, serialized by value with Oxygen as 0, so inserting a member shifts the saved
 * values.
 */
using UnityEngine;

namespace SYSALIN.Ship.Object
{
	[System.Serializable]
	public enum ResourceType
	{
		Oxygen,Biomass,Alloys,RadiationWaste,Tech,SmallAmmo,MediumAmmo,BigAmmo,Missiles,EnergyCore,Fuel,Credits,Energy,CirclineOre
	};
}
