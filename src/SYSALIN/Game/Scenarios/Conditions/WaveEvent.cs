/*
 * A condition that becomes triggered from events of one wave collection, filtered by scope.
 * Activate and Deactivate add and remove OnWaveEvent on that collection, and Validate rejects a
 * missing collection.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class WaveEvent : AbstractScenarioClassifierCondition
	{
		[Serializable]
		public enum EventType
		{
			Spawned, Arrived
		}

		[Serializable]
		public enum WaveScope
		{
			Any, Specific, All
		}

		[UnityEngine.SerializeField] public WaveCollectionData waves;
		[UnityEngine.SerializeField] public EventType eventType;
		[UnityEngine.SerializeField] public WaveScope scope;
		[UnityEngine.SerializeField] public int waveIndex;

		[UnityEngine.Space, UnityEngine.SerializeField]
		public bool triggerStaysTrue;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			waves.OnEvent += OnWaveEvent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			waves.OnEvent -= OnWaveEvent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			if (waves == null)
			{
				throw new InvalidOperationException($"{GetType().Name} was improperly configured!");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnWaveEvent(WaveCollectionData waveCollectionData, int waveIdx)
		{
			// Events from any other collection are ignored.
			if (waves != waveCollectionData)
			{
				return;
			}

			// Specific scope needs the exact waveIndex; Any scope accepts every wave of this
			// collection.
			if (scope == WaveScope.Specific && waveIndex != waveIdx)
			{
				return;
			}

			if (eventType == EventType.Spawned)
			{
				// All scope waits for the last wave. With 4 waves only index 3 passes, because
				// indexes 0 to 2 are below GetNumWaves minus one.
				if (scope == WaveScope.All)
				{
					if (waveIdx < waveCollectionData.GetNumWaves() - 1)
						return;
				}

				IsTriggered = true;
			}

			if (eventType == EventType.Arrived)
			{
				if (scope == WaveScope.All)
				{
					if (waveIdx < waveCollectionData.GetNumWaves() - 1)
						return;
				}

				IsTriggered = true;
			}
		}
	}
}
