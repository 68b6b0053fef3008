/*
 * A condition that becomes triggered after a delay given in milliseconds. Validate checks both
 * delays and starts the wait. Activate listens for client game state changes, and a change to
 * Starting stops any running wait and starts a fresh one. Deactivate unsubscribes and stops the
 * wait.
 */
using System;
using System.Collections;
using SYSALIN.Client.Utils;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios.Conditions
{
	[Serializable]
	public class TimeElapsed : AbstractScenarioClassifierCondition
	{
		[SerializeField] public int TimeInMs;

		[SerializeField] public int TimeInMsIfSkipBoot;

		[SerializeField] public string TimerName;

		/// <summary>
		/// Handle of the last started wait, kept so it can be stopped before a restart or on
		/// deactivation.
		/// </summary>
		public Coroutine _coroutine;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Activate()
		{
			EventBus.OnClientGameStateChanged += OnGameStateChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Deactivate(bool gracefulShutdown)
		{
			EventBus.OnClientGameStateChanged -= OnGameStateChanged;
			if (_coroutine != null)
			{
				CoroutineHelper.Current.Stop(_coroutine);
				_coroutine = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Validate()
		{
			if (TimeInMs < 0)
			{
				throw new Exception($"{GetType().Name} cannot have a value of {TimeInMs} seconds in TimeInMs");
			}

			if (TimeInMsIfSkipBoot < 0)
			{
				throw new Exception($"{GetType().Name} cannot have a value of {TimeInMsIfSkipBoot} seconds in TimeInMs");
			}

			// Starts the wait at validation time, so the timer runs even before any Starting state
			// arrives.
			_coroutine = CoroutineHelper.Current.RunCoroutine(Wait());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnGameStateChanged(ClientGameState state)
		{
			if (state != ClientGameState.Starting)
			{
				return;
			}

			if (_coroutine != null)
			{
				CoroutineHelper.Current.Stop(_coroutine);
				_coroutine = null;
			}

			_coroutine = CoroutineHelper.Current.RunCoroutine(Wait());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public float WaitTime()
		{
			// TimeInMsIfSkipBoot applies only when the state machine's category info is exactly
			// the ClientGameSceneState type.
			if (ReferenceEquals(GameManager.Instance.StateMachine.StateCategoryInfo(), typeof(ClientGameSceneState)))
			{
				return TimeInMsIfSkipBoot;
			}

			return TimeInMs;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator Wait()
		{
			// A delay of zero or less ends the wait at once without setting IsTriggered.
			if (WaitTime() <= 0)
			{
				yield break;
			}

			TimerHistory.Stop(TimerName);
			// Converts milliseconds to seconds, so 2500 becomes 2.5. WaitTime is read again here,
			// so the state-dependent choice is made a second time.
			yield return new WaitForSeconds(WaitTime() / 1000.0f);

			IsTriggered = true;
			TimerHistory.Stop(TimerName);
			TimerHistory.Stop("Time to Reach Queue");
		}
	}
}
