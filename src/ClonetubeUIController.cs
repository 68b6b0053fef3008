/*
 * Drives the clonetube panel of a UI Toolkit document. It finds the panel's elements and shows
 * efficiency, biomass, a health meter and modifier stat labels. While the local player occupies
 * the tube, it runs a ring pulse and two stepped anchor animations. Events arrive on the shared
 * ClonetubeUIEvents channels, and handlers that touch elements wrap their work in an action that
 * RunOnceInitialized holds back until Setup has queried the elements and Initialized has run.
 * Biomass comes separately from CircuitManager and is hooked in OnEnable.
 */
using SYSALIN.Network;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UIElements;
using Gameplay.Utilities;

public partial class ClonetubeUIController : MonoBehaviour
{
	public UIDocument Doc;
	public static ClonetubeUIController _activeController;

	/// <summary>
	/// Element names that Setup queries; POSITIVE and NEGATIVE below are the USS classes that
	/// AddStatLabel picks between.
	/// </summary>
	public const string CLONETUBE = "clonetube";
	public const string DOOR_STATE = "door-state";

	public const string EFFICIENCY = "clonetube-efficiency";
	public const string BIOMASS = "clonetube-biomass";
	public const string CLONETUBE_STAT = "clonetube-stat";
	public const string POSITIVE = "clonetube-stat-positive";
	public const string NEGATIVE = "clonetube-stat-negative";
	public const string TRANSITION = "clonetube-transition";

	public StateVE _mainState;
	public StateVE _doorState;
	public Label _efficiency;
	public Label _biomass;
	public Label _enhancement;
	public Label _defects;
	public VisualElement _ring;
	public VisualElement _heartBeatAnchor;
	public VisualElement _histogramAnchor;
	public VisualElement _meterMask;
	public VisualElement _meterFill;
	public VisualElement _unlockAnchor;
	public VisualElement _stats;
	/// <summary>
	/// Filled by CircuitManager.TryGetBiomass in OnEnable; OnDisable unsubscribes from it when it
	/// is non-null.
	/// </summary>
	public EventVariable<int> _biomassAmount;
	public EventVariable<bool> _animationsActive;
	/// <summary>
	/// Tracks the labels AddStatLabel created, so ClearStatLabels removes exactly those from _stats
	/// and leaves the other children alone.
	/// </summary>
	public List<Label> _statLabels;
	public int _unlockPercent;
	/// <summary>
	/// Set only in Initialized; RunOnceInitialized and the handlers read it as the signal that
	/// Setup has finished.
	/// </summary>
	public bool _hasLeftOnce;
	public bool _localPlayerInClonetube;
	public IVisualElementScheduledItem _ringAnimation;
	public RepeatedScheduledAnimation _heartbeatAnimation;
	public RepeatedScheduledAnimation _histogramAnimation;
	public bool _initialized;
	/// <summary>
	/// Multicast of the updates queued by RunOnceInitialized before setup; Initialized invokes it
	/// once.
	/// </summary>
	public Action _onInitialized;
	public List<FloatModifier> cachedModifiers;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		// Keeps Update and OnEnable from running against unqueried elements; Setup sets enabled
		// back to true when it finishes.
		enabled = false;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public IEnumerator Start()
	{
		//Have to wait a frame for systems to load before using
		yield return null;

		Setup();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update() => ClonetubeUIEvents.Instance.OnLocalPlayerEntered.Publish(_heartBeatAnchor.layout.width / 2);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Setup()
	{
		// The main panel starts ONSCREEN with ALLHIDDEN removed, and the door wrapper starts
		// OFFSCREEN.
		_mainState = new StateVE(Doc.rootVisualElement.Q(CLONETUBE), UIStates.ONSCREEN);
		_mainState.RemoveState(UIStates.ALLHIDDEN);
		_doorState = new StateVE(Doc.rootVisualElement.Q(DOOR_STATE), UIStates.OFFSCREEN);
		_efficiency = Doc.rootVisualElement.Q<Label>(EFFICIENCY);
		_biomass = Doc.rootVisualElement.Q<Label>(BIOMASS);
		_enhancement = Doc.rootVisualElement.Q<Label>("enhancements");
		_defects = Doc.rootVisualElement.Q<Label>("defects");
		_ring = Doc.rootVisualElement.Q("ring");
		_heartBeatAnchor = Doc.rootVisualElement.Q("heartbeat-anchor");
		_histogramAnchor = Doc.rootVisualElement.Q("histogram-anchor");
		_meterMask = Doc.rootVisualElement.Q("animation-mask");
		_meterFill = Doc.rootVisualElement.Q("meter-fill");
		_unlockAnchor = Doc.rootVisualElement.Q("unlock-anchor");
		_stats = Doc.rootVisualElement.Q("stats");
		// The heartbeat step value becomes its anchor's left offset, and the histogram step value
		// becomes its anchor's top offset.
		_heartbeatAnimation = new RepeatedScheduledAnimation(_heartBeatAnchor, val => _heartBeatAnchor.style.left = val, 24, 10);
		_histogramAnimation = new RepeatedScheduledAnimation(_histogramAnchor, val => _histogramAnchor.style.top = val, 36, 10);
		// These subscriptions belong to the current ClonetubeUIEvents instance, so OnDestroy's
		// Reset drops them together with it.
		ClonetubeUIEvents.Instance.OnLocalOccupantChanged.Subscribe(OnOccupantChanged);
		ClonetubeUIEvents.Instance.OnLocalPlayerEntered.Subscribe(OnLocalPlayerEntered);
		ClonetubeUIEvents.Instance.OnLocalPlayerHealthMeterUpdated.Subscribe(OnHealthMeterUpdated);
		ClonetubeUIEvents.Instance.OnEfficiencyUpdated.Subscribe(OnEfficiencyUpdated);
		ClonetubeUIEvents.Instance.OnModifiersUpdated.Subscribe(OnModifiersUpdated);
		// Enabling here fires OnEnable, which hooks biomass after the label has been queried and
		// before Initialized flushes the queued updates.
		enabled = true;
		Initialized();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEnable()
	{
		// If biomass is available now, it is shown and followed; otherwise, when a local circuit
		// exists, each resource change retries TryGetBiomass and hooks it on success.
		if (CircuitManager.TryGetBiomass(out _biomassAmount))
		{
			OnBiomassUpdated(_biomassAmount.Value);
			_biomassAmount.OnChanged += OnBiomassUpdated;
		}

		else if (CircuitManager._localCircuit is not null)
		{
			CircuitManager._localCircuit.CircuitResources.Changed += res =>
			{
				if (CircuitManager.TryGetBiomass(out _biomassAmount))
				{
					OnBiomassUpdated(_biomassAmount.Value);
					_biomassAmount.OnChanged += OnBiomassUpdated;
				}
			};
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDisable()
	{
		if (_biomassAmount is not null)
			_biomassAmount.OnChanged -= OnBiomassUpdated;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnOccupantChanged(bool active)
	{
		// The occupancy flag changes only while enabled, but the animation change below is applied
		// either way, deferred until setup if needed.
		if (enabled && _localPlayerInClonetube != active)
			_localPlayerInClonetube = active;

		Action apply = () => SetAnimationState(active);

		RunOnceInitialized(apply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnHealthMeterUpdated(float normalizedValue)
	{
		Action apply = () =>
		{
			// Maps health 0.05–1 onto a fill height of 100%–0%. For example, 0.525 → 0.525 − 0.05
			// = 0.475 → 0.475 / 0.95 = 0.5 → 1 − 0.5 = 0.5 → 50%. Values at or below 0.05 give
			// 100%.
			const float minPercent = 0.050f, maxPercent = 1f;
			float clampedNormalized = Mathf.Clamp(normalizedValue, minPercent, maxPercent) - minPercent;
			float percentRemapped = 1f - (clampedNormalized / (maxPercent - minPercent));

			if (_meterFill is not null)
				_meterFill.style.height = new StyleLength(Length.Percent(percentRemapped * 100f));		
		};

		RunOnceInitialized(apply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEfficiencyUpdated(int percent)
	{
		Action apply = () =>
		{
			if (!_hasLeftOnce || _efficiency is null)
				return;

			_efficiency.text = $"CAPTURE  {percent}%";
			// percent / 100f is float division, so 75 becomes 0.75.
			UpdateAnchor(_unlockAnchor, percent / 100f, ref _unlockPercent);
		};

		RunOnceInitialized(apply);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnBiomassUpdated(int amount)
	{
		OnBiomassValueUpdated(amount);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnBiomassValueUpdated(int amount)
	{
		// Biomass updates are not deferred, so they are dropped until the label has been queried.
		if (_biomass is null)
			return;

		_biomass.text = $"BIOMASS  {amount}";
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnModifiersUpdated(List<FloatModifier> modifiers)
	{
		Action apply = () =>
		{
			// Copies the list so that later edits to the caller's list leave the cache unchanged;
			// null is cached as an empty list.
			cachedModifiers = modifiers is not null ? new List<FloatModifier>(modifiers) : new List<FloatModifier>();
			
			if (_hasLeftOnce)
			{
				ClearStatLabels();

				// Both headers start hidden, and AddStatLabel shows one again only when a modifier
				// of its kind is added.
				_enhancement.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.None);
				_defects.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.None);

				if (modifiers is not null)
				{
					// Only Boost counts as positive, and every other modifier type goes under
					// defects. A null Source leaves just the spaces and the value.
					modifiers.ForEach(mod => AddStatLabel(mod.Source?.ToString(), mod.value.ToString(), mod.Type is ModifierType.Boost));
				}
			}
		};

		RunOnceInitialized(apply);
	}

	/// <summary>
	/// Runs the update now once setup is done, or adds it to the actions that setup runs.
	/// </summary>
	private void RunOnceInitialized(Action apply)
	{
		if (_hasLeftOnce)
			apply();
		else
			_onInitialized += apply;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Initialized()
	{
		// Writes the raw efficiency value; SetAnimationState and OnEfficiencyUpdated later replace
		// it with the "CAPTURE" percentage text.
		_efficiency.text = ShipClonetube._currentEfficiency.ToString();
		// Takes the last entry of the resource list as biomass. It is skipped if _localCircuit is
		// null or the list is empty.
		if (CircuitManager._localCircuit is not null && CircuitManager._localCircuit.CircuitResources.CurrentResources.Any())
			_biomass.text = CircuitManager._localCircuit.CircuitResources.CurrentResources[^1].ToString();
		_hasLeftOnce = true;
		// Flushes the deferred actions captured before setup finished.
		_onInitialized?.Invoke();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void ClearStatLabels()
	{
		// Removes only this controller's labels, then creates the list on first use so that
		// AddStatLabel can append to it.
		_statLabels?.ForEach(stat => _stats.Remove(stat));
		_statLabels ??= new();
		_statLabels.Clear();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AddStatLabel(string source, string value, bool isPositive)
	{
		Label label = new()
		{
			text = $"{source}  {value}",
		};

		label.AddToClassList(CLONETUBE_STAT);
		label.AddToClassList(isPositive ? POSITIVE : NEGATIVE);
		_stats.Add(label);
		// _statLabels must already exist; OnModifiersUpdated ensures this by calling
		// ClearStatLabels first.
		_statLabels.Add(label);

		if (isPositive)
			_enhancement.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.Flex);
		else
			_defects.style.display = new StyleEnum<DisplayStyle>(DisplayStyle.Flex);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void SetAnimationState(bool active)
	{
		if (!active)
		{
			OnAnimationActiveChanged(false);
			_efficiency.text = "NO LINK";
		}
		else
		{
			OnAnimationActiveChanged(true);
			// The cast truncates: an efficiency of 0.876 gives 87.6, which shows as 87%.
			_efficiency.text = $"CAPTURE  {(int)(ShipClonetube._currentEfficiency * 100)}%";
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnAnimationActiveChanged(bool active)
	{
		if (!active)
		{
			if (_ringAnimation is {isActive: true})
			{
				_ringAnimation.Pause();
				_ring.style.opacity = 0;
			}
		}

		else
			AnimateRing();

		// Both repeating animations are always paused here and resumed only when active, so an
		// inactive call leaves them stopped.
		_heartbeatAnimation.Pause();
		_histogramAnimation.Pause();
		
		if (!active)
			return;
		
		_heartbeatAnimation.Resume();
		_histogramAnimation.Resume();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void AnimateRing()
	{
		// Each call schedules a new repeating item and replaces the stored one. Every
		// CYCLE_TIME_SECONDS, in whole milliseconds (2.5 s → 2500), the ring goes transparent at
		// half scale, and 400 ms later it returns to full opacity and scale.
		_ringAnimation = _ring.schedule.Execute(() =>
		{
			_ring.style.opacity = 0;
			_ring.style.scale = new Scale(Vector3.one * 0.5f);

			_ring.schedule.Execute(() =>
			{
				_ring.style.opacity = 1;
				_ring.style.scale = new Scale(Vector3.one);
			}).ExecuteLater(400);
		}).Every((long)(ShipClonetube.CYCLE_TIME_SECONDS * 1000f));

		_ringAnimation.Resume();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnDestroy()
	{
		// Drops the shared events instance, so the next Instance access builds fresh channels
		// without this controller's subscriptions.
		ClonetubeUIEvents.Reset();
	}
	
	public partial class RepeatedScheduledAnimation
	{
		/// <summary>
		/// Resume and Pause do nothing while this is null.
		/// </summary>
		public readonly IVisualElementScheduledItem _scheduledItem;
		public VisualElement Target;
		public Action<int> StepAction;
		public int MaxSteps, StepSize;
		public int _currentStep;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Resume() => _scheduledItem?.Resume();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Pause() => _scheduledItem?.Pause();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Reset() => _currentStep = 0;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void DoStep()
		{
			// The test is strictly greater, so MaxSteps itself is still emitted. With MaxSteps 20
			// and StepSize 10 the action gets 0, 10 and 20; the next value, 30, exceeds 20, so it
			// resets and 0 comes next.
			if (_currentStep > MaxSteps)
				Reset();
			
			StepAction(_currentStep);
			_currentStep += StepSize;
		}
	}
}
