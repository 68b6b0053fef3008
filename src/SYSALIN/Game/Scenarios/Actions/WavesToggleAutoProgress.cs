/*
 * A scenario action that sets the wave collection's auto-progress flag to enable. It assigns the
 * flag rather than flipping it.
 */
using System;

using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
	[Serializable]
	public class WavesToggleAutoProgress : AbstractScenarioClassifierAction
	{
		[SerializeField]
		public WaveCollectionData waves;
		[SerializeField]
		public bool enable;

		public override void Invoke(Classifier.ClassifierContext context)
		{
			waves.AutoProgressFlag = enable;
		}
	}
}
