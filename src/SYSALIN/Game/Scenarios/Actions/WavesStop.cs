/*
 * A scenario action that calls StopAllWaves on the referenced wave collection when invoked.
 */
namespace SYSALIN.Game.Scenarios.Actions
{
	using System;
	using UnityEngine;

	[Serializable]
	public class WavesStop : AbstractScenarioClassifierAction
	{
		[SerializeField]
		public WaveCollectionData waves;
		public override void Invoke(Classifier.ClassifierContext context)
		{
			waves.StopAllWaves();
		}
	}
}
