/*
 * Holds two scenario actions. Timer runs its child actions once after delayMs through a coroutine
 * on ClientApp. TriggerCountBasedAction runs entries when its invocation count matches. Timer
 * keeps static registries of running coroutines, active timers and contexts, so EndScenarioTimers
 * can stop them all, and static events report starts and ends. Before scheduling, Invoke sums the
 * delays of earlier Timers in the current scene to set TotalGameProgress. Both types expose nested
 * actions depth-first through GetAllActionsInChildren.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using IngameDebugConsole;

using UnityEngine;
using UnityEngine.Serialization;

using Code.Utilities;

using Sirenix.OdinInspector;
using Sirenix.Serialization;


namespace SYSALIN.Game.Scenarios.Actions {
	[Serializable] public partial class
	Timer : AbstractScenarioClassifierAction, IClassifierActionPropagator {
		public static event Action<string, int, int, int, Classifier.ClassifierContext> OnTimerStart;
		/// <summary>
		/// The third argument is timerEventCounter when raised from Deactivate, and timePassed when
		/// the delay completes.
		/// </summary>
		public static event Action<string, int, int> OnTimerEnd;
		public Timer(int delay, AbstractScenarioClassifierAction[] Actions) {
			this.delayMs = delay;
			this.Actions = Actions;
		}
		public string ActionsText => string.Join(",", Actions.Select(x => x.Command));

		/// <summary>
		/// During shutdown it returns early, leaving the coroutine and registries alone and raising
		/// no OnTimerEnd.
		/// </summary>
		public override void Deactivate(bool gracefulShutdown) {
			base.Deactivate(gracefulShutdown);

			Debug.LogWarning($"Timer Counter Deactivated: {timerEventCounter}");

			if(ClientGame.IsShuttingDown)
				return;

			if (_timer != null) {
				ClientApp.Instance.StopCoroutine(_timer);
				_timerCoroutines.Remove(_timer);
				_activeTimers.Remove(this);
				_contexts.Remove(_context);
				_timer = null;
			}
			OnTimerEnd?.Invoke(Command, delayMs, timerEventCounter);
			TutorialMessageController.HasAdditionalTutorialStarted = false;
		}

		/// <summary>
		/// Registration happens after WaitFor returns. When the delay completes, the callback sets
		/// the shared counter, runs the actions in order, unregisters, and raises OnTimerEnd. In
		/// Tutorial mode, it also triggers the tutorial's scheduled actions once this timer's
		/// number has reached the tutorial's CurrentID.
		/// </summary>
		public void LateInvoke(Classifier.ClassifierContext context, int timePassed, int number) {
			currentTimerEventNumber = number;
			OnTimerStart?.Invoke(Command, delayMs, timePassed, number, context);
			// Captured so the callback checks the game that was current when the timer was
			// scheduled.
			ClientGame cachedGame = context.game;
			_timer = ClientApp.Instance.WaitFor(delayMs, () => {
				// timerEventCounter is static and shared by every Timer. The next Invoke stops
				// summing delays at this number.
				timerEventCounter = number;
				foreach(var action in Actions)
					action.Invoke(context);
				_timerCoroutines.Remove(_timer);
				_activeTimers.Remove(this);
				_contexts.Remove(_context);
				_timer = null;
				OnTimerEnd?.Invoke(Command, delayMs, timePassed);

				if (cachedGame.GameSession.GameState == ClientGameState.Running && GameSession.instance.TutorialInstance != null)
				{
					Debug.LogWarning($"5041, {currentTimerEventNumber}, {GameSession.instance.TutorialInstance.CurrentID}");
					Debug.LogWarning($"5041, {cachedGame.GameSession.TutorialInstance}, {GameSession.instance.TutorialInstance}");
					if (context.session.gameMode == "Tutorial" && GameSession.instance.TutorialInstance != null && currentTimerEventNumber >= GameSession.instance.TutorialInstance.CurrentID)
					{
						Debug.LogWarning($"5041, triggering actions");
						GameSession.instance.TutorialInstance.TriggerScheduledActions();
					}
				}
			}, false);
			_timerCoroutines.Add(_timer);
			_activeTimers.Add(this);
			_contexts.Add(context);
		}

		/// <summary>
		/// Take scene timers of 1000, 2000 and 3000 with a counter of 2. The loop sums 1000 + 2000
		/// and breaks at the third, giving timePassed 3000 and number 2. If GetDelaySum is 6000,
		/// progress becomes 0.5. If the counter is never matched, every delay is summed. Without a
		/// GameSession.instance, both values stay -1.
		/// </summary>
		public override void Invoke(Classifier.ClassifierContext context) {
			string place = "Sometime";
			int timePassed = -1;
			int eventCount = -1;

			if(GameSession.instance) {
				if(GameSession.instance.TimilineEvents.Count > 0)
					place = GameSession.instance.TimilineEvents[GameSession.instance.TimilineEvents.Count - 1];

				int delaySum = 0;
				foreach(AbstractScenarioClassifierAction cmd in context.session?.currentScene?.Actions) {
					if(cmd is Timer t) {
						eventCount++;
						if(eventCount == timerEventCounter)
							break;
						delaySum += t.delayMs;
					}
				}

				timePassed = delaySum;
				if(GameSession.instance != null) {
					GameSession.instance.TotalGameProgress =
						timePassed / (float)context.session.currentScene.GetDelaySum();
				}
			}
			LateInvoke(context, timePassed, eventCount);
			// This re-appends the last timeline entry, or "Sometime", so the list grows by one on
			// each Invoke.
			context.game.GameSession.TimilineEvents.Add(place);
			_context = context;
		}

		[ConsoleMethod("end_scenario_timers", "End any active scenario timers")]
		public static void EndScenarioTimers() {
			// Iterates over a copy, because Deactivate removes each timer from _activeTimers.
			foreach(var timer in _activeTimers.ToArray()) {
				ClientGame.Current.StopAllCoroutines();
				timer.Deactivate(false);
			}

			// Drains every remaining coroutine handle, dropping null ones without a stop call.
			while(_timerCoroutines.Count > 0) {
				if(_timerCoroutines[0] == null)
					_timerCoroutines.RemoveAt(0);
				else {
					ClientApp.Instance.StopCoroutine(_timerCoroutines[0]);
					_timerCoroutines.RemoveAt(0);
				}
			}

			if(_activeTimers.Count > 0)
				_activeTimers.Clear();
		}

		/// <summary>
		/// Replaces empty slots with PassiveAction placeholders.
		/// </summary>
		public override void Validate() {
			for(int i = 0; i < this.Actions.Length; i++)
				this.Actions[i] ??= new PassiveAction();
		}

		public AbstractScenarioClassifierAction AddAction() {
			AbstractScenarioClassifierAction action = new PassiveAction();
			// Builds a new array on every call.
			Actions = Actions.Concat(new[] { action }).ToArray();
			return action;
		}

		public static void SetTimerEventCounter(int value) {
			timerEventCounter = value;
		}
		public static int timerEventCounter;
		public int currentTimerEventNumber;
		public static List<Coroutine> _timerCoroutines = new List<Coroutine>(128);
		public static List<Timer> _activeTimers = new List<Timer>(64);
		public static List<Classifier.ClassifierContext> _contexts = new List<Classifier.ClassifierContext>(64);
		public Coroutine _timer;
		[SerializeReference] public AbstractScenarioClassifierAction[] Actions;
		[FormerlySerializedAs("DelayMs"), SerializeField] public int delayMs;
		/// <summary>
		/// Yields each action and then its nested actions, depth-first. Null slots yield a fresh
		/// PassiveAction that is not stored back into Actions and gets no groups.
		/// </summary>
		public IEnumerable< AbstractScenarioClassifierAction> GetAllActionsInChildren() {
			// In case this code is hit while groups are not initialized, initialize them for the sake of group_byScript.
			for(int i = 0; i < this.Actions.Length; i++)
				if(Actions[i] != null)
					Actions[i].groups = this.groups;

			AbstractScenarioClassifierAction[] actns = this.Actions.Select(x => x ?? new PassiveAction()).ToArray();
			foreach(AbstractScenarioClassifierAction act in actns) {
				if(act != null) {
					yield return act;
					if(act is IClassifierActionPropagator propag) {
						foreach(AbstractScenarioClassifierAction scenarioClassifierAction in
							propag.GetAllActionsInChildren())
							yield return scenarioClassifierAction;
					}
				}
			}

			yield break;
		}
	}

	[Serializable]
	public class TriggerCountBasedAction : AbstractScenarioClassifierAction, IClassifierActionPropagator {
		[SerializeField] public List<ActionEntry> actions;
		public int _triggerCount;
		[Serializable] public class ActionEntry {
			[FormerlySerializedAs("triggeringsRequired"), SerializeField]
			public int previousTriggeringsRequired;
			[SerializeField] public bool repeatOnSubsequentTriggerings;
			[SerializeField] public bool resetsCount;
			[SerializeReference] public AbstractScenarioClassifierAction action;
		}

		public override void Deactivate(bool gracefulShutdown) { }

		/// <summary>
		/// Take an entry that requires 2 and repeats. Counts 1 and 3 skip, 2 fires on the exact
		/// match, and 4 fires because 4 % 2 == 0. A resetsCount entry zeroes the count mid-loop, so
		/// later entries in the same call see 0.
		/// </summary>
		public override void Invoke(Classifier.ClassifierContext context) {
			++_triggerCount;
			foreach(ActionEntry act in actions) {
				if(act.previousTriggeringsRequired == _triggerCount) {
					Debug.Log("Triggered: " + act.action);
					if(act.resetsCount)
						_triggerCount = 0;
					act?.action?.Invoke(context);
				}
				else if(act.repeatOnSubsequentTriggerings && _triggerCount > act.previousTriggeringsRequired &&
				        (_triggerCount % act.previousTriggeringsRequired) == 0) {
					Debug.Log("Triggered Repeat: " + act.action);

					if(act.resetsCount)
						_triggerCount = 0;
					act?.action?.Invoke(context);
				}
				else {
					Debug.Log($"NoT triggering {act.action}: trig {_triggerCount} {act.repeatOnSubsequentTriggerings}");
				}
			}
		}

		/// <summary>
		/// Writes repaired entries back, so null entries and null actions become
		/// PassiveAction-backed entries.
		/// </summary>
		public override void Validate() {
			for(int i = 0; i < this.actions.Count; i++) {
				ActionEntry x = actions[i] ?? new ActionEntry();
				x.action ??= new PassiveAction();
				actions[i] = x;
			}
		}

		/// <summary>
		/// The groups are set on each entry's own action, or on throwaway placeholders for null
		/// ones. Unlike Timer, only non-null actions are yielded.
		/// </summary>
		public IEnumerable< AbstractScenarioClassifierAction> GetAllActionsInChildren() {
			// In case this code is hit while groups are not initialized, initialize them for the sake of group_byScript.
			var actns = this.actions.Select(x => x.action ?? new PassiveAction()).ToArray();
			for(int i = 0; i < actns.Length; i++)
				actns[i].groups = this.groups;

			foreach(ActionEntry act in actions) {
				if(act?.action != null) {
					yield return act.action;
					if(act.action is IClassifierActionPropagator propag) {
						foreach(AbstractScenarioClassifierAction scenarioClassifierAction in
							propag.GetAllActionsInChildren())
							yield return scenarioClassifierAction;
					}
				}
			}

			yield break;
		}
	}
}
