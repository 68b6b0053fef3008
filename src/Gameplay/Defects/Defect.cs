/*
 * Tracks one repairable fault on an object as a ladder of stages. StartDefectRepair activates it
 * at stage 0, a failed cipher from the CrypticCore raises it one stage, and a solved cipher lowers
 * it one stage until it drops below stage 0 and deactivates. Every stage change goes through
 * SetDefectStage, which swaps stat modifiers on the targets, moves the clicker onto the new
 * stage's interaction and style, rerolls the cipher and raises OnStateChanged for the owning
 * system. activeStageIndex and HasBeenActivated are the state that every handler reads and
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Client.Player.Interactions;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Repair;
using Gameplay.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using SYSALIN.Client.Player.Interactions;

namespace Gameplay.Defects
{
	public partial class Defect : MonoBehaviour, IDescriptiveModifierSource, IContextInfoItem
	{
		[FormerlySerializedAs("ContexInfo")]
		[SerializeField] public ContextInfo defaultContextInfo;
		[SerializeField] public bool useRootTarget;
		[FormerlySerializedAs("UseParentTarget")]
		[SerializeField] public bool useParentTarget;

		[FormerlySerializedAs("targets")]
		[RequireInterface(typeof(IStatCollectionHolder))]
		public List<Component> Targets;

		public ClickerInteractable clicker;
		public CrypticCore cryptic;
		public Transform DefectIconPosition;
		public List<DefectStage> defectStages;
		public UnityEvent OnAnyEscalation;
		public UnityEvent Demolished;
		public UnityEvent Repaired;
		/// <summary>
		/// A single delegate rather than an event: the owning DefectSystem assigns it, so a later
		/// assignment replaces an earlier one.
		/// </summary>
		public Action<Defect> OnStateChanged;

		/// <summary>
		/// Set by StartDefectRepair and cleared only when a solved cipher takes the defect below
		/// stage 0. It is not serialized, so every loaded instance starts inactive.
		/// </summary>
		[NonSerialized] public bool HasBeenActivated;
		
		/// <summary>
		/// Zero-based index into defectStages; it stays 0 while the defect is inactive.
		/// </summary>
		[NonSerialized] public int activeStageIndex;

		public Player _player;

		public ContextInfo _currentContextInfo;

		public event Action CrypticSolved;
		public event Action CrypticFailed;
		public GUIDUnion ContextInfoTarget
		{
			// Throws instead of returning an empty id when no clicker is assigned.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.clicker != null
				? GUIDUnion.Of(this.clicker)
				: throw new CGExceptionBase("No clicker found in defect");
		}
		public bool IsActive
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.HasBeenActivated;
		}
		public int StageCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.defectStages.Count;
		}
		public bool IsAtMaxStage
		{
			// With 3 stages the max is index 2. An empty stage list also counts as max, since 0 >=
			// -1.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this.activeStageIndex >= this.defectStages.Count - 1;
		}

		public IEnumerable<IStatCollectionHolder> StatTargets
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// An index past the list yields nothing, which leaves ApplyStageModifiers with no
				// targets.
				if (this.activeStageIndex >= this.defectStages.Count)
				{
					yield break;
				}

				var currentStage = this.defectStages[this.activeStageIndex];

				// Stage-specific targets come first, then the defect-wide Targets. A component in
				// both lists is visited twice.
				foreach (var target in currentStage.Targets)
				{
					yield return target;
				}

				foreach (var target in this.Targets)
				{
					// FindTargets fills Targets only with components found as
					// IStatCollectionHolder, so this cast holds for a list built there.
					yield return (IStatCollectionHolder)target;
				}
			}
		}
		public ContextInfoViewModel ContextInfo => this.CurrentContextInfo.GetViewModel();


		public ContextInfo CurrentContextInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => this._currentContextInfo;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => this._currentContextInfo = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			// Without a clicker the context info stays unset, and Start skips the clicker and
			// cipher wiring.
			if (this.clicker == null)
			{
				Debug.LogError($"Defect {this.gameObject.name} has no clicker");
				return;
			}

			this.CurrentContextInfo = this.defaultContextInfo;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Start()
		{
			if (this.clicker != null)
			{
				this.clicker.Init(null, this.useParentTarget, this.useRootTarget);

				if (this.cryptic != null)
				{
					// The cipher listeners are added only when a clicker exists; OnDestroy removes
					// them.
					this.cryptic.CompletionFail.AddListener(this.OnCrypticFail);
					this.cryptic.CompletionSuccess.AddListener(this.OnCrypticSuccess);
				}
			}

			if (this.DefectIconPosition is null)
			{
				this.DefectIconPosition = this.transform;
			}

			this.FindTargets();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StartDefectRepair()
		{
			// A second call only logs; an active defect is never restarted here.
			if (!this.HasBeenActivated)
			{
				if (this.clicker != null)
				{
					this.clicker.IsInteractive = true;
				}

				this.HasBeenActivated = true;
				this.SetDefectStage(0);

				this.OnAnyEscalation?.Invoke();
			}

			else
			{
				Debug.Log("defect already rolled for", this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void IncrementDefectStage()
		{
			Debug.Log($"Defect Increment: {this.activeStageIndex+1}/{this.StageCount}, {this.gameObject.name}");

			// At the top stage this does nothing. For example, index 2 of 3 stages stays at 2.
			if (this.activeStageIndex + 1 >= this.StageCount)
			{
				return;
			}

			this.SetDefectStage(this.activeStageIndex +1);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDefectStage(int newStageIndex)
		{
			Debug.Log($"Defect Set: {newStageIndex}/{this.StageCount}, {this.gameObject.name}");

			// Negative indices are not checked here; NotifyDefectStage filters them before
			// calling.
			if (newStageIndex >= this.StageCount)
			{
				return;
			}

			// Old modifiers must come off while activeStageIndex still points at the old stage,
			// because StatTargets reads the index. Swapping these lines would strip the new
			// stage's targets and leave the old ones modified.
			this.ApplyStageModifiers(false);
			this.activeStageIndex = newStageIndex;
			this.ApplyStageModifiers(true);

			var stage = this.GetActiveStage();
			var interaction = ((IInteraction)stage.clickerInteraction);

			// The clicker is added to this stage's interaction only if it is missing, so repeated
			// calls don't add it twice.
			if (this.clicker is not null &&
			    !interaction.CheckTarget(this.clicker.gameObject))
			{
				interaction.AddTarget(this.clicker.gameObject);
			}

			if (stage.style != null && this.clicker != null)
			{
				this.clicker.DefaultStyle = stage.style;
			}

			if (this.cryptic != null)
			{
				// Each stage change draws a fresh cipher from the stage's word count, digit limit
				// and complexity.
				this.cryptic.NewCombination(stage.CrypticWordCount, stage.CrypticMaxDigits, stage.CrypticComplexity);
				this.cryptic.ResetFailCount(100);
			}

			this.OnAnyEscalation?.Invoke();
			stage.onActivated?.Invoke();

			// This is set before OnStateChanged, so the stage override is in place when the owning
			// system hears of the change.
			this.CurrentContextInfo = stage.ContextInfoOverride;

			this.OnStateChanged?.Invoke(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCrypticFail(CrypticCore obj)
		{
			// Listeners hear of the failure before the stage rises.
			this.CrypticFailed?.Invoke();

			// At the top stage the clicker stays on the current interaction, because
			// IncrementDefectStage won't move to a new one. Otherwise it is removed here, and
			// SetDefectStage adds it to the next stage's interaction.
			if (this.clicker is not null && !this.IsAtMaxStage &&
			    this.GetActiveStage().clickerInteraction.CheckTarget(this.clicker.gameObject))
			{
				this.GetActiveStage().clickerInteraction.RemoveTarget(this.clicker);
			}
			
			// Example: failing at stage 0 of 3 resets to the default, then SetDefectStage(1)
			// replaces it with stage 1's override. At the top stage the default stays.
			this.CurrentContextInfo = this.defaultContextInfo;
			this.IncrementDefectStage();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCrypticSuccess(CrypticCore obj)
		{
			this.CrypticSolved?.Invoke();

			if (this.clicker is not null)
			{
				this.GetActiveStage().clickerInteraction.RemoveTarget(this.clicker);
			}

			// Solving stage 0 raises the defect-wide Repaired event; solving a higher stage raises
			// only that stage's own Repaired event.
			if (this.activeStageIndex <= 0)
			{
				this.Repaired?.Invoke();
			}
			else
			{
				this.GetActiveStage().Repaired?.Invoke();
			}
			
			this.CurrentContextInfo = this.defaultContextInfo;
			// Example: solving stage 2 gives stage 1, which is reapplied below. Solving stage 0
			// gives -1, which takes the fully repaired branch.
			this.activeStageIndex--;

			if (this.activeStageIndex < 0)
			{
				// Reset to 0 before removing modifiers, so that StatTargets can index the stage
				// list.
				this.activeStageIndex = 0;
				// repaired fully
				this.ApplyStageModifiers(false);

				this.HasBeenActivated = false;
				if (this.clicker is not null)
				{
					this.clicker.IsInteractive = false;
				}
			}
			else
			{
				// not fully repaired

				// set stage appearance back by 1 level

				var repaired = this.GetActiveStage();

				if (this.clicker is not null)
				{
					if (repaired.clickerInteraction.RequiredTargets.Contains(this.clicker.gameObject))
					{
						// if stage interaction requires the clicker, just add it back, since we can't have no interaction targets
						repaired.clickerInteraction.RemoveTarget(this.clicker);
						repaired.clickerInteraction.AddTarget(this.clicker);
					}
				}

				// Reapplying the lower stage swaps the modifiers back, rerolls the cipher and
				// restores that stage's style and events.
				this.SetDefectStage(this.activeStageIndex);

				this.CurrentContextInfo = repaired.ContextInfoOverride;
			}

			this.OnStateChanged?.Invoke(this);
		}

		/// <summary>
		/// Takes this defect's stat mods off its active stage's targets, or puts the active
		/// stage's mods on them.
		/// </summary>
		public void ApplyStageModifiers(bool apply)
		{
			var stage = this.activeStageIndex < this.defectStages.Count ? this.GetActiveStage() : null;
			foreach (var target in this.StatTargets)
			{
				if (target?.Stats == null)
					continue;

				target.RemoveMods(this);
				// Removal always runs, so applying twice doesn't stack. Each modifier is tagged
				// with this defect as its source before it is added, matching the RemoveMods(this)
				// call.
				if (apply && stage?.Modifiers != null)
				{
					stage.Modifiers.ForEach(mod => mod.SetSource(this));
					target.AddMods(stage.Modifiers);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DefectStage GetActiveStage()
		{
			// The list indexer throws ArgumentOutOfRangeException when the stage list is empty or
			// the index is past its end.
			return this.defectStages[this.activeStageIndex];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString() => $"Defect '{this.gameObject.name}'";

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnDestroy()
		{
			if (this.cryptic != null)
			{
				this.cryptic.CompletionFail.RemoveListener(this.OnCrypticFail);
				this.cryptic.CompletionSuccess.RemoveListener(this.OnCrypticSuccess);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FindTargets()
		{
			// Replaces the list with every IStatCollectionHolder component on this object and its
			// children, discarding entries set in the inspector.
			this.Targets = new(this.GetComponentsInChildren<IStatCollectionHolder>().OfType<Component>());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetHeader() => this.gameObject.name;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetDescription()
		{
			var stringBuilder = new StringBuilder();
			var stage = this.GetActiveStage();

			foreach (var modifier in stage.Modifiers)
			{
				// Only modifiers that also describe themselves add a line; the stage description
				// comes last.
				if (modifier is IDescriptiveModifierSource descriptiveModifier)
				{
					stringBuilder.AppendLine(descriptiveModifier.GetDescription());
				}
			}

			stringBuilder.AppendLine(stage.Description);

			return stringBuilder.ToString();
		}
	}
}
