/*
 * A scenario action that turns on auto-progress for the wave collection, then starts a wave with a
 * new default SpawnHandle.
 */
namespace SYSALIN.Game.Scenarios.Actions
{
	using System;
	using UnityEngine;
	 
	[Serializable]
	public class WavesStart : AbstractScenarioClassifierAction
	{
		[SerializeField]
		public WaveCollectionData waves;
		public override void Invoke(Classifier.ClassifierContext context)
		{
			waves.AutoProgressFlag = true;
			var spawnHandle = new SpawnHandle();
			waves.StartWave(spawnHandle);
		}
	}
}
