/*
 * Tuning for a hold-driven cryptic: progress per second (1 unless set), a list of skill-check
 * windows and a fail tolerance. CrypticHoldProfileData stores one profile as an asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Code.Gameplay.Cryptics
{
	[System.Serializable]
	public class CrypticHoldProfile
	{
		public float ProgressPerSecond = 1;
		public List<InputSkillCheck> SkillChecks;
		public float SkillCheckFailTolerance;
	}

	[CreateAssetMenu(fileName = "CustomHoldProfile", menuName = "ScriptableObjects/Cryptic Hold Profile")]
	public class CrypticHoldProfileData : ScriptableObject
	{
		public CrypticHoldProfile Profile;
	}
}
