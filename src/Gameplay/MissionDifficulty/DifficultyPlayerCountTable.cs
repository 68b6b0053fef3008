/*
 * Data table asset that maps a player count to its difficulty config.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Gameplay.MissionDifficulty
{
	[CreateAssetMenu(fileName = "DifficultyPlayerCountTable", menuName = "CG/Data Tables/DifficultyPlayerCountTable")]
	public class DifficultyPlayerCountTable : DataTable<DifficultyPlayerCountTable>
	{
		public List<DifficultySetup> setups;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DifficultyConfig GetConfig(int playerCount)
		{
			// The first matching setup wins. With no match, Find returns null and reading config
			// throws NullReferenceException.
			return this.setups.Find((setup) => setup.playerCount == playerCount).config;
		}

		[Serializable]
		public class DifficultySetup
		{
			public int playerCount;
			public DifficultyConfig config;
		}
	}
}
