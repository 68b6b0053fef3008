/*
 * A condition that becomes triggered once the ships of a wave collection are gone. Validate
 * gathers every ship already spawned by the collection's waves into waveShips. Each
 * destroyed-object event removes its ship from that list, and a successful removal leads to a
 * completion check. When the check passes, the condition unsubscribes itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using SYSALIN.Game.SpaceObjects;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class WaveDestroyed : AbstractScenarioClassifierCondition
	{
		[SerializeField] public WaveCollectionData waves;

		[Tooltip("Set to -1 to require all waves destroyed")] [SerializeField]
		public int waveIndex = -1;


		public List<SpaceCraft> waveShips;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			EventBus.OnSpaceObjectDestroyed += OnSpaceObjectDestroyed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			EventBus.OnSpaceObjectDestroyed -= OnSpaceObjectDestroyed;
			base.Deactivate(gracefulShutdown);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			if (waves == null)
			{
				throw new InvalidOperationException($"{GetType().Name} was improperly configured!");
			}

			foreach (Tuple<WaveConfigData, int> wave in waves.GetAllWaves())
			{
				HashSet<SpaceCraft> spaceCrafts = wave.Item1.SpawnedSpaceCrafts;
				if (spaceCrafts.Count > 0)
				{
					// Only ships already spawned when Validate runs are listed; empty waves add
					// nothing.
					waveShips.AddRange(spaceCrafts);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSpaceObjectDestroyed(IOrbitObject obj, GameSessionSector sector)
		{
			// Remove returns false for objects that are not in the list or are not SpaceCraft, so
			// unrelated destructions are skipped.
			if (waveShips.Remove(obj as SpaceCraft))
			{
				CheckCompletionState();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckCompletionState()
		{
			if (HasDestroyedAll())
			{
				IsTriggered = true;
				EventBus.OnSpaceObjectDestroyed -= OnSpaceObjectDestroyed;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool HasDestroyedAll()
		{
			if (waveIndex < 0)
			{
				// With waveIndex below zero, completion means that no listed ship is still found
				// among any sector's space objects.
				return !waveShips.Any(s =>
				{
					foreach (var o in GameManager.State.GetSpaceObjects())
					{
						if (o.SpaceObjects.Contains(s))
						{
							return true;
						}
					}

					return false;
				});
			}

			// For a single wave, completion means no listed ship belongs to this collection at
			// that index. Every listed ship must carry a WaveAssociation component.
			return waveShips.Count(s => s.GetComponent<WaveAssociation>().waveCollectionData == waves &&
			                            s.GetComponent<WaveAssociation>().waveIndex == waveIndex) <= 0;
		}
	}
}
