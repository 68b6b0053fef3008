/*
 * Shows each active sector twist in the HUD as a SectorTwistVE element and takes it down when the
 * twist ends. SectorTwistDisplayer waits in Start until the twist manager singleton exists, then
 * subscribes to its enable, disable and cleared events. OnEnable replays the twists already
 * present so that they get visuals too. Visuals are kept in sectorVisuals, keyed by twist.
 * SectorTwistVE sets its own look through USS class names: ShowEffect marks it visible,
 * OnWarningState either starts blink schedules now or re-runs ShowEffect after a delay, and
 * UndoShowEffect and Dispose remove it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.Quests.SectorTwists;
using SYSALIN.Client.UI.Ingame;
using SYSALIN.Game;
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.UIElements;
using Client.Player.Interactions;
using static SYSALIN.Client.Quests.SectorTwists.SectorTwist;

namespace UI.MainHUD {

	public class SectorTwistDisplayer : HUDElement {
		/// <summary>
		/// Holds every subscription made here, including the per-twist content callbacks, so one
		/// UnsubscribeAll call drops them all.
		/// </summary>
		public AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();

		public LabelSizer twistsLabelSizer;

		public Dictionary<SectorTwist, SectorTwistVE> sectorVisuals = new Dictionary<SectorTwist, SectorTwistVE>();

		public IEnumerator Start() {
			// Polls once per frame because the manager singleton may not exist yet when this
			// element starts; no subscription is made until it does.
			while (SectorTwistManager.Instance == null) {
				yield return null;
			}


			listeners.Subscribe(SectorTwistManager.Instance.twistsOnEnable, OnSectorTwistEnabled);
			// Both disabling and clearing a twist go through RemoveTwist, which ignores twists
			// that have no visual.
			listeners.Subscribe(SectorTwistManager.Instance.twistOnDisabled, RemoveTwist);
			listeners.Subscribe(SectorTwistManager.Instance.twistOnClearedEvt, RemoveTwist);
		}

		public override void OnEnable() {
			base.OnEnable();

			if (SectorTwistManager.Instance == null)
				return;

			// Replays twists that were already active before this element was enabled, building a
			// visual for each.
			foreach (var twist in SectorTwistManager.Instance.SectorTwists) {
				OnSectorTwistEnabled(twist);
			}
		}

		public override void OnDisable() {
			base.OnDisable();

			// Drops every subscription held in listeners, including the manager events added in
			// Start.
			listeners.UnsubscribeAll();
		}

		//When the twist is added (enabled).
		public void OnSectorTwistEnabled(SectorTwist twist) {
			// Rejects a missing twist before any visual is built or stored.
			if(!twist)
			{
				throw new ArgumentException("Twist is null!");
			}
			var ve = new SectorTwistVE(twist ?? throw new ArgumentException("Twist is null!"));
			// The content element arrives asynchronously; the callback adds it, adds the inactive
			// class when the twist's mission is not active, and asks the label sizer to
			// re-measure.
			listeners.Subscribe(twist.uxmlVisualProperties.visualElementG4.GetOrCreateAsync, c => {
				ve.Add(c);
				if(!twist.isMissionActive)
				{
					ve.AddToClassList("sector-twist__inactive");
				}
				twistsLabelSizer.OnTextChanged();
			});

			// Indexer assignment, so enabling the same twist again overwrites its earlier
			// dictionary entry.
			sectorVisuals[twist] = ve;
			
			// Runs right after creation, before the asynchronous content has been added.
			ve.ShowEffect(twist);
		}

		public void RemoveTwist(SectorTwist twist) {
			// Remove with an out value means only twists that had a visual are disposed; for
			// unknown twists the sizer is not touched.
			if (sectorVisuals.Remove(twist, out var ve)) {
				ve.Dispose();
				twistsLabelSizer.OnTextChanged();
			}
		}


	}

	public partial class SectorTwistVE : VisualElement {
		/// <summary>
		/// Declares a warning-message UXML attribute that defaults to empty; Init only runs the
		/// base initialisation, so the attribute is not copied onto the element here.
		/// </summary>
		public class SectorTwistTraits : UxmlTraits {
			public UxmlStringAttributeDescription warningMessage = new UxmlStringAttributeDescription { name = "warning-message", defaultValue = "", };

			public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc) {
				base.Init(ve, bag, cc);
			}
		}


		public const string SECTOR_TWIST_STYLE = "sector-twist";
		public const string SECTOR_TWIST_CONTAINER = "sector-twist-container";
		public const string SECTOR_TWIST_LABEL = "sector-twist-label";
		public const string SECTOR_TWIST_LABEL_CONTAINER = "sector-twist-label-container";
		public const string SECTOR_TWIST_ICON = "sector-twist-icon";
		public const string SECTOR_TWIST_DECO = "sector-twist-deco";
		public const string SECTOR_TWIST_INACTIVE = "sector-twist__inactive";
		/// <summary>
		/// Blink schedules per child, filled by OnWarningState, paused and cleared in
		/// UndoShowEffect and cleared in Dispose.
		/// </summary>
		public readonly Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements = new Dictionary<VisualElement, IVisualElementScheduledItem>();

		public string WarningMessage {
			get => warningMessage;
			// Null is stored as the empty string, so WarningMessage never returns null.
			set => warningMessage = value ?? "";
		}

		public bool isAreaStatEffectApplier;
		public long occurenceWarningTime;

		public string warningMessage = "";

		public Label label;
		public VisualElement icon;

		public SectorTwist twist;
		public ContextInfo context;

		public VisualElement decoBegin;
		public VisualElement decoEnd;

		public void AttachedToPanel(AttachToPanelEvent evt) {
			style.display = DisplayStyle.Flex;
		}

		/// <summary>
		/// Releases the game context when the element leaves its panel and clears the field, so a
		/// later Dispose does not release it again.
		/// </summary>
		public void DetachedFromPanel(DetachFromPanelEvent evt) {
			if (context != null) {
				context.Dispose();
				context = null;
			}
		}

		/// <summary>
		/// For area stat effect twists this also adds the intense class and hooks a per-frame panel
		/// update that removes the class and unhooks itself once the panel tempo equals 2; the
		/// warning logic then runs in every case.
		/// </summary>
		public void ShowEffect(SectorTwist twist) {
			AddToClassList("sector-twist-container__visible");
			if (twist.isAreaStatEffectApplier) {
				AddToClassList("sector-twist__intense");

				void Update() {
					try {
						// Only a PanelManager panel exposes the tempo and the update event; on any
						// other panel the intense class stays.
						if (panel is PanelManager p) {
							// we are checking that we keep the correct trick playing at a time
							if (p.panelTempo == 2f) {
								RemoveFromClassList("sector-twist__intense");
								p.evtUpdate -= Update;
							}
						}
					}
					catch (Exception e) {
						DevConsole.Log(e);
					}
				}

				// The hook is added only when the element is already attached to a PanelManager
				// panel.
				if (panel is PanelManager p) {
					p.evtUpdate += Update;
				}
			}
			OnWarningState(twist);
		}

		public void UndoShowEffect(SectorTwist twist) {
			RemoveFromClassList("sector-twist-container__visible");
			RemoveFromClassList("sector-twist__intense");

			// Server ticks elapsed since the twist was entered, compared with warningTime in the
			// same unit.
			long now = twist.manager.networkManager.ServerTime.Tick;
			long dt = now - twist.enteredTime;
			//If twist had warning or if decline is ongoing
			if(twist.isWarningActive || dt >= twist.warningTime)
			{
				//Start the recede transition
				AddToClassList("sector-twist-container__recede");
				// Pauses every blink schedule before clearing the map, because clearing the map
				// alone would not stop them.
				foreach (var scheduledItem in blinkingElements.Values)
					scheduledItem.Pause();
				blinkingElements.Clear();

				context?.Dispose();
				context = null;
				twist.evtUpdatedTimingState -= UpdateTimer;
				// After 4000 ms of recede transition the element is disposed; the handler is
				// removed again in case it was re-added in the meantime.
				schedule.Execute(() => {
					twist.evtUpdatedTimingState -= UpdateTimer;
					Dispose();
				}).StartingIn(4000);

			}
      else { 
				// With no warning phase the element is disposed at once, without the recede
				// transition.
				twist.evtUpdatedTimingState -= UpdateTimer;
				Dispose();
			} 
		}



		public void Localize() {
		}

		/// <summary>
		/// Only the first entry of warningMessages is read; its time in seconds is compared with
		/// the ticks elapsed since the twist was entered.
		/// </summary>
		public void OnWarningState(SectorTwist twist) {
			(float timestampSec, string eventNameId) = twist.warningMessages[0];
			long timestampTick = twist.manager.networkManager.ServerTime.Tick - twist.enteredTime;

			// Converts seconds to ticks at 60 per second; for example 2.5 s gives 150 ticks, and
			// with 100 ticks already elapsed delayUntilDisplay is 50.
			long tickAfterDisplay = (long)(timestampSec * 60);
			long delayUntilDisplay = tickAfterDisplay - timestampTick;

			// Due now or overdue: blinking starts only when the twist's mission is active;
			// otherwise nothing more happens.
			if (delayUntilDisplay <= 0) {
				//If twist had warning and was already interacted with (like for feedback impact seen)
				if (twist.isMissionActive)
				{
					//Start Hologram flickering and animation also in twist
					if (twist.networkManager.TryGetGameContext(out ContextInfo info)) {
						// The context is kept so that Dispose and DetachedFromPanel can release
						// it.
						info.TrySetContext(ContextInfo.Enum.Evt, eventNameId);
						context = info;
					}

					//Apply flicker only to first and last container and pass on Unschedule at detach
					void Apply(VisualElement item) {
						IVisualElementScheduledItem p;
						// Each decoration's lambda captures its own counter, which rises by one on
						// every 16 ms run.
						var n = 0;
						if (item == decoBegin) {
							p = item.schedule.Execute(() => {
								n++;
								if (panel is PanelManager pm) {
									// Integer division: on runs 1 to 14 the start decoration is
									// hidden, and on every later run it is shown.
									if (n / 15 == 0) {
										item.style.visibility = Visibility.Hidden;
									}
									else {
										// Turns a tempo of 2 into 0.5; the update hook from
										// ShowEffect removes the intense class only while the
										// tempo is 2.
										pm.panelTempo = pm.panelTempo == 2f ? 0.5f : pm.panelTempo;
										item.style.visibility = Visibility.Visible;
									}
								}
							}).Every(16);
							// The flicker on the start and end decorations runs about once a frame
							// (16 ms) and is paused after 6 s. Other children toggle every 333 ms
							// until the disposal clears them.
							item.schedule.Execute(() => p.Pause()).StartingIn(6000);
						}
						else if (item == decoEnd) {
							p = item.schedule.Execute(() => {
								n++;
								if (panel is PanelManager pm) {
									// Hides the end decoration on every 20th run, for example runs
									// 20, 40 and 60, and shows it on all others.
									if (n % 20 == 0) {
										item.style.visibility = Visibility.Hidden;
									}
									else {
										pm.panelTempo = pm.panelTempo == 2f ? 0.5f : pm.panelTempo;
										item.style.visibility = Visibility.Visible;
									}
								}
							}).Every(16);
							item.schedule.Execute(() => p.Pause()).StartingIn(6000);
						}
						else {
							// Flips visibility on each run, so one full on-off cycle takes two
							// runs, 666 ms.
							p = item.schedule.Execute(() => {
								item.style.visibility = item.style.visibility == Visibility.Visible ? Visibility.Hidden : Visibility.Visible;
							}).Every(333);
						}
						// Registered so that UndoShowEffect can pause it later.
						blinkingElements[item] = p;
					}
					// Visits every descendant recursively; an element matches a decoration branch
					// only if it is the same instance stored in decoBegin or decoEnd.
					FormatUtils.ForeachChildRecursively(this, Apply);
				}
			}
			else {
				//Delay effect
				AddToClassList("sector-twist-container__delayed");
				// Multiplies the delay ticks by 1000/60, so 50 ticks give about 833.3; when the
				// wait ends, ShowEffect runs again and so re-checks the warning timing.
				StartCoroutine(CoroutineHelper.DoAfter(delayUntilDisplay * (1000f / 60), () => {
					// Tests the captured parameter, not the field that Dispose sets to null.
					if (twist != null) {
						if (twist.networkManager.TryGetGameContext(out ContextInfo info)) {
							info.TrySetContext(ContextInfo.Enum.Evt, eventNameId);
							context = info;
						}
						ShowEffect(twist);
					}
				}));
			}
		}

		/// <summary>
		/// Timing-state handler: while elapsed ticks are below warningTime it rebuilds the
		/// decorations and, for twists other than SectorTwistBlinkContainerWave, sets an event
		/// context, adds the recede class and recolours the label; once the time is reached the
		/// label turns white.
		/// </summary>
		public void UpdateTimer(TimerState state) {
			//font color green if twist isn't ended
			long dt = twist.manager.networkManager.ServerTime.Tick - twist.enteredTime;
			if (dt < twist.warningTime) {
				SetupContainers();
				switch (twist)
				{
					case null:
						break;
						case SectorTwistBlinkContainerWave _:
							break;
						default:
						{
							if (twist.manager.networkManager.TryGetGameContext(out ContextInfo info))
							{
								info.TrySetContext(ContextInfo.Enum.Evt, "V_SurvivalWave_1_InstructionTip2");
								context = info;
								twist.evtUpdatedTimingState -= UpdateTimer;
							}

							context?.Dispose();
							AddToClassList("sector-twist-container__recede");
							label.style.color = (Color)new Color32(0, 255,  128, 255);
							twist.evtUpdatedTimingState += UpdateTimer;
							break;
						}
				}
			}
			else {
				label.style.color = Color.white;
			}
		}

		/// <summary>
		/// Creates new decoration elements on every call without adding them to the hierarchy; the
		/// fields simply point to the newest pair.
		/// </summary>
		public void SetupContainers() {
			decoBegin = new VisualElement();
				FormatUtils.AddStyleClasses(decoBegin, "sector-twist", "sector-twist-container", "sector-decoBegin");
			decoEnd = new VisualElement() {};
				FormatUtils.AddStyleClasses(decoEnd, "sector-twist", "sector-twist-container", "sector-decoEnd");
		}

		/// <summary>
		/// The release class is added before the 2.5 delay and display is set to none only
		/// afterwards, so the release transition has time to play.
		/// </summary>
		public void Dispose() {
			context?.Dispose();
			context = null;
			twist = null;
			blinkingElements.Clear();
			// Removes every child, including the content added by the asynchronous callback.
			hierarchy.Clear();

			AddToClassList("sector-twist-container__release");
			StartCoroutine(CoroutineHelper.DoAfter(2.5f, () => {
				//Disable display, when flow done
				style.display = DisplayStyle.None;
			}));
		}
	}
}
