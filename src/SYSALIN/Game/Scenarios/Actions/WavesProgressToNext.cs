/*
 * A scenario action that adds one to the wave collection's CurrentProgress each time it is
 * invoked.
 */
namespace SYSALIN.Game.Scenarios.Actions {
	using System;

	using UnityEngine;

	[Serializable] public class
	WavesProgressToNext : AbstractScenarioClassifierAction {
		[SerializeField]
		public WaveCollectionData waves;

		public override void Invoke(Classifier.ClassifierContext context) {
			waves.CurrentProgress++;
		}
	}
}
