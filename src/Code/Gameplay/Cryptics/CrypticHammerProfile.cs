/*
 * Tuning for a tap-driven cryptic: progress gained per tap and progress lost each second.
 * CrypticHammerProfileData stores one profile as an asset.
 */
using System;
using UnityEngine;

namespace Code.Gameplay.Cryptics
{
	[Serializable]
	public class CrypticHammerProfile
	{
		public float ProgressPerTap;
		public float PassiveProgressDecayPerSecond;
	}

	[CreateAssetMenu(menuName = "SYSALIN/Cryptics/Cryptic Hammer Profile")]
	public class CrypticHammerProfileData : ScriptableObject
	{
		public CrypticHammerProfile Profile;
	}
}
