/*
 * Keeps the ship status block of the HUD in step with the player ship: alloys, biomass, hull
 * breaches and power. OnEnable caches the ship in a static field, binds the named UI elements,
 * draws the breaches, then subscribes to the breaker list, resource amounts and power values.
 * Power changes arrive both through the listeners collection and through plain C# events.
 * OnDisable and OnDestroy undo both kinds of subscription, and OnDestroy also stops the blink
 * coroutine. Colours are applied as USS classes; each recolour first strips the whole label or
 * tint set and then adds one class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Client.UI.Ingame;
using SYSALIN.Network;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using Gameplay;
using Gameplay.Power;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.MainHUD {
	public class ShipInfoHUD : HUDElement {
		#region Public Variables
		public UIDocument Doc;

		public VisualTreeAsset CircuitBreakerPrefab;

		/// <summary>
		/// Hull percent thresholds for ColorHullBar: at or below the medium value counts as bad, at
		/// or below the optimal value counts as medium, and anything above it is neutral.
		/// </summary>
		public float PercentThresholdOptimalHp;
		public float PercentThresholdMediumHp;

		[SerializeField]
		public HUDElementCategory elementId;

		public const string LABEL_NEUTRAL_STYLE = "ui-text-color__white";
		public const string LABEL_MEDIUM_STYLE = "ui-text-color__orange";
		public const string LABEL_BAD_STYLE = "ui-text-color__red";
		public const string TINT_OPTIMAL_STYLE = "ui-tint-color__optimal";
		public const string TINT_MEDIUM_STYLE = "ui-tint-color__medium";
		public const string TINT_BAD_STYLE = "ui-tint-color__bad";
		public const string TINT_NEUTRAL_STYLE = "ui-tint-color__neutral";
		public const string TINT_BLINK_STYLE = "ui-tint-color__white";

		public const string SHIP_INFO_CONTAINER_NAME = "ShipInfo";

		public const string ALLOYS_AMOUNT_NAME = "AlloysAmount";
		public const string BIOMASS_AMOUNT_NAME = "BiomassAmount";

		public const string HULL_ICON_ELEMENT = "HullIcon";
		public const string CURRENT_HULL_HP_BAR_NAME = "CurrentHPBar";
		public const string REPAIRABLE_HULL_HP_BAR_NAME = "RepairableHPBar";
		public const string HULL_LABEL_NAME = "HullAmount";
		public const string HULL_BREACHES_VE_NAME = "HullBreachesVE";
		public const string HULL_BREACHES_AMOUNT_NAME = "HullBreachesAmount";


		public const string POWER_ICON_ELEMENT_NAME = "PowerIcon";
		public const string CURRENT_POWER_BAR_NAME = "PowerBar";
		public const string POWER_LABEL_NAME = "PowerAmount";
		public const string CIRCUIT_BREAKERS_CONTAINER_NAME = "PowerBreakerContainer";

		public Label alloysAmountLabel;
		public Label biomassAmountLabel;
		public Label hullAmountLabel;
		public Label hullBreachesAmountLabel;
		public Label powerAmountLabel;
		public VisualElement hullIconElement;
		public VisualElement currentHullHpBar;
		public VisualElement repairableHullHpBar;
		public VisualElement hullBreachesVE;

		public VisualElement powerIconElement;
		public VisualElement powerBar;

		public VisualElement circuitBreackersContainer;

		public VisualElement powerBarVE;

		public HullDamageController hullDamageController;

		public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();

		#endregion
		#region Private Variables

		/// <summary>
		/// One entry per breaker currently shown; rebuilt from scratch whenever the breaker list is
		/// published.
		/// </summary>
		public List<PowerBreakerHUD> breakerInstances = new List<PowerBreakerHUD>();
		/// <summary>
		/// Number of breach markers last drawn; UpdateBreaches compares the controller's count with
		/// it and adds or removes only the difference.
		/// </summary>
		public int trackedHullBreachesAmount;
		/// <summary>
		/// Handle of the running PowerBlinkAnimation, or null while no blink runs.
		/// </summary>
		public Coroutine powerBlinkCoroutine;
		public const float BLINK_DURATION = 1f;
		public readonly Dictionary<VisualElement, IVisualElementScheduledItem> blinkingElements = new Dictionary<VisualElement, IVisualElementScheduledItem>();
		public readonly Color darkGreen = new Color(0, 0.03529412f, 0.01176471f);
		public readonly Color darkRed = new Color(0.03529412f, 0, 0.003921569f);
		public int previousAlloysAmount;
		public int previousBiomassAmount;
		#endregion
		#region Statics
		/// <summary>
		/// Static, so every instance shares the ship found by the most recent OnEnable.
		/// </summary>
		public static PlayerControlledShip playerShip;
		#endregion

		public override void OnEnable() {
			base.OnEnable();
			// The singleton is read on each enable; if it is missing, nothing is bound or
			// subscribed.
			playerShip = PlayerControlledShip.Instance;
			if (playerShip == null)
			{
				Debug.LogError("Confirm ship exists");
				return;
			}
			
			BindElements();
			// Looked up once, including inactive children, and kept across later enables.
			hullDamageController ??= playerShip.GetComponentInChildren<HullDamageController>(true);
			trackedHullBreachesAmount = 0;
			UpdateBreaches();
			if (playerShip.poweredNetworkId == null) {
				Debug.LogError("Confirm ship exists");
				return;
			}
				
			// Each time the breaker list is published, all old entries are disposed and one new
			// entry per breaker is created in list order.
			listeners.Subscribe(playerShip.poweredNetworkId.getPowerBreakers, (breakers) => {
				foreach (PowerBreakerHUD powerBreakerHUD in breakerInstances) {
					powerBreakerHUD.Dispose();
				}
				breakerInstances.Clear();
				foreach (PowerBreaker powerBreaker in breakers)
					CreateBreakerEntry(powerBreaker);
			});

			// The var pattern only names the property; the null test is what guards the block.
			if (playerShip.resourceController is var resourceController && resourceController != null) {
				listeners.Subscribe(resourceController.getAlloys, AlloysChanged);
				listeners.Subscribe(resourceController.getBiomass, BiomassChanged);
				previousAlloysAmount = resourceController.getAlloys;
				previousBiomassAmount = resourceController.getBiomass;
			}
			if (playerShip.powerController is var powerController && powerController != null) {
				listeners.Subscribe(powerController.getCurrentGeneration, PowerChanged);
				listeners.Subscribe(powerController.getCurrentUsage, PowerChanged);
				listeners.Subscribe(powerController.getMaxPower, PowerChanged);
				listeners.Subscribe(powerController.getCurrentCapacity, PowerChanged);
				
				// Plain event handlers are not tracked by listeners, so UnsubscribeFromPlayerShip
				// removes them separately.
				powerController.onMaxPowerChanged += PowerChanged;
				powerController.onPowerGenerationChanged += PowerChanged;
				powerController.onPowerUsageChanged += PowerChanged;
				powerController.onPowerCapacityChanged += PowerChanged;
			}
		}

		public override void OnDisable() {
			base.OnDisable();
			listeners.UnsubscribeAll();
			UnsubscribeFromPlayerShip();
		
		}

		/// <summary>
		/// Removes only the plain power event handlers; the listener-based subscriptions are
		/// dropped by listeners.UnsubscribeAll.
		/// </summary>
		public void UnsubscribeFromPlayerShip() {
			if (playerShip == null)
			{
				Debug.LogError("Confirm ship exists");
				return;
			}
			if (playerShip.powerController is var powerController && powerController != null) {
				powerController.onMaxPowerChanged -= PowerChanged;
				powerController.onPowerGenerationChanged -= PowerChanged;
				powerController.onPowerUsageChanged -= PowerChanged;
				powerController.onPowerCapacityChanged -= PowerChanged;
			}
		}

		public void Start()
		{
			// Disable itself if it is not the dummy ship that is a child of this element
			if (transform.parent.GetComponentInChildren<UnusedCircuitBreakers>() == null)
				transform.GetChild(0).gameObject.SetActive(false);
		}

		/// <summary>
		/// Finds the block's labels, bars and containers in its document by their names.
		/// </summary>
		public void BindElements() {
			var root = Doc.rootVisualElement;
			// Falls back to the root when no element named ShipInfo exists.
			container = root.Q(SHIP_INFO_CONTAINER_NAME) ?? root;
			alloysAmountLabel = root.Q<Label>(ALLOYS_AMOUNT_NAME);
			biomassAmountLabel = root.Q<Label>(BIOMASS_AMOUNT_NAME);
			hullIconElement = root.Q(HULL_ICON_ELEMENT);
			currentHullHpBar = root.Q(CURRENT_HULL_HP_BAR_NAME);
			repairableHullHpBar = root.Q(REPAIRABLE_HULL_HP_BAR_NAME);
			hullAmountLabel = root.Q<Label>(HULL_LABEL_NAME);
			hullBreachesVE = root.Q(HULL_BREACHES_VE_NAME);
			hullBreachesAmountLabel = root.Q<Label>(HULL_BREACHES_AMOUNT_NAME);
			powerIconElement = root.Q(POWER_ICON_ELEMENT_NAME);
			powerBar = root.Q(CURRENT_POWER_BAR_NAME);
			powerAmountLabel = root.Q<Label>(POWER_LABEL_NAME);
			circuitBreackersContainer = root.Q(CIRCUIT_BREAKERS_CONTAINER_NAME);
		}

		public void CreateBreakerEntry(PowerBreaker powerBreaker) {
			PowerBreakerHUD entry = new PowerBreakerHUD(powerBreaker, circuitBreackersContainer, CircuitBreakerPrefab,elementId);
			breakerInstances.Add(entry);
		}

		public void AlloysChanged(int alloysAmount) {
			// N0 adds group separators and drops decimals, so 12345 shows as 12,345 under an
			// English culture.
			alloysAmountLabel.text = $"{alloysAmount:N0}";
		}

		public void BiomassChanged(int biomassAmount) {
			biomassAmountLabel.text = $"{biomassAmount:N0}";
		}

		public void OnHullStateChanged(HullState hullState) {
			// For example, a health of 73 shows as 73%.
			hullAmountLabel.text = $"{hullState.health:N0}%";
		}

		public void HullDestroyed() {
		}
		/// <summary>
		/// Makes the number of breach markers match the controller's breach list, then updates the
		/// counter text.
		/// </summary>
		public void UpdateBreaches()
		{
			int amount = hullDamageController.breaches.Count;
			if (amount == trackedHullBreachesAmount)
				return;
			else if (amount > trackedHullBreachesAmount) {
				//new breach open
				int previousAmount = trackedHullBreachesAmount;
				// Deferred through DoAfterFramesCo with 0 frames; previousAmount and amount are
				// captured now, so going from 2 to 5 breaches adds markers for indices 2, 3 and 4.
				StartCoroutine(CoroutineHelper.DoAfterFramesCo(0, () => {
					//need to wait before vector size was even updated
					for (int i = previousAmount; i < amount; i++) {
						VisualElement newBreach = new VisualElement();
						newBreach.AddToClassList("breach-wave");

						// When the wave transition starts running, the marker swaps the wave class
						// for the optimal tint.
						newBreach.RegisterCallback<TransitionRunEvent>((evt) => {
							newBreach.RemoveFromClassList("breach-wave");
							newBreach.AddToClassList("ui-tint-color__optimal");
						});

						hullBreachesVE.Add(newBreach);

						newBreach.AddToClassList("breach-wave");
					}
				}));
			} else
				//breach closed
				for (int i = trackedHullBreachesAmount - amount; i > 0; i--) {
					// i runs from the difference down to 1, so the first children are removed:
					// going from 5 to 3 removes index 1 and then index 0.
					hullBreachesVE.RemoveAt(i - 1);
				}
			// Set right away, even while new markers are still waiting in the deferred call.
			trackedHullBreachesAmount = amount;
			hullBreachesAmountLabel.text = amount.ToString("N0");
		}

		public void ColorHullBar(HullState hullState) {
			RemoveLabelColor(hullAmountLabel);
			RemoveTintColor(currentHullHpBar);

			// A null state is treated as low hull; with thresholds 30 and 70, a percent of 25 is
			// bad, 50 is medium, and 90 gets the neutral label and optimal tint.
			if (hullState == null || hullState.percent <= PercentThresholdMediumHp)
			{
				hullAmountLabel.AddToClassList(LABEL_BAD_STYLE);
				currentHullHpBar.AddToClassList(TINT_BAD_STYLE);
			}
			else if (hullState.percent <= PercentThresholdOptimalHp)
			{
				hullAmountLabel.AddToClassList(LABEL_MEDIUM_STYLE);
				currentHullHpBar.AddToClassList(TINT_MEDIUM_STYLE);
			}
			else
			{
				hullAmountLabel.AddToClassList(LABEL_NEUTRAL_STYLE);
				currentHullHpBar.AddToClassList(TINT_OPTIMAL_STYLE);
			}
		}

		public void PowerChanged() {
			PowerController powerController = playerShip.powerController;
			if (powerController == null) {
				Debug.LogError("Confirm ship exists");
				return;
			}
			// f1 shows the current value with one decimal and F0 the rounded max in a smaller
			// rich-text size, so 12.34 and 40 give 12.3/<size=19>40 kWh</size>.
			powerAmountLabel.text = $"{powerController.getCurrentKwh:f1}" + "/<size=19>" + $"{powerController.getMaxKwh:F0} kWh"+"</size>";

			// Overdrawn and unpowered both count as the bad state that triggers blinking.
			bool colored = powerController.isOverdrawn || powerController.isUnpowered;
			ColorPowerBar(powerController.isOverdrawn, powerController.isUnpowered);

			// start that part only if the bg must be colored again
			if (colored) {
				// stop blink coroutine to restart it
				if (powerBlinkCoroutine != null) {
					StopCoroutine(powerBlinkCoroutine);
					powerBlinkCoroutine = null; // optional safety
				}

				// start blinking again
				powerBlinkCoroutine = StartCoroutine(PowerBlinkAnimation());
			} else if (powerBlinkCoroutine != null) {
				// Back to normal: stops the blink and strips the white class the blink may have
				// left on the bar.
				StopCoroutine(powerBlinkCoroutine);
				powerBlinkCoroutine = null;
				powerBar.RemoveFromClassList(TINT_BLINK_STYLE);
			}
		}

		public void ColorPowerBar(bool isOverdrawn, bool isUnpowered) {
			RemoveLabelColor(powerAmountLabel);
			RemoveTintColor(powerBar);

			if (isUnpowered || isOverdrawn) {
				powerAmountLabel.AddToClassList(LABEL_BAD_STYLE);
				powerBar.AddToClassList(TINT_BAD_STYLE);
			} else {
				powerAmountLabel.AddToClassList(LABEL_NEUTRAL_STYLE);
				powerBar.AddToClassList(TINT_OPTIMAL_STYLE);
			}
		}

		/// <summary>
		/// Removes every label colour class, so the class added next is the only one left.
		/// </summary>
		public void RemoveLabelColor(VisualElement visualElement)
		{
			visualElement.RemoveFromClassList(LABEL_BAD_STYLE);
			visualElement.RemoveFromClassList(LABEL_MEDIUM_STYLE);
			visualElement.RemoveFromClassList(LABEL_NEUTRAL_STYLE);
		}

		public void RemoveTintColor(VisualElement visualElement)
		{
			visualElement.RemoveFromClassList(TINT_BAD_STYLE);
			visualElement.RemoveFromClassList(TINT_MEDIUM_STYLE);
			visualElement.RemoveFromClassList(TINT_OPTIMAL_STYLE);
			visualElement.RemoveFromClassList(TINT_NEUTRAL_STYLE);
		}

		// for powerBar: flash between bad color and white
		public IEnumerator PowerBlinkAnimation() {
			// start from the white color
			powerBar.AddToClassList("ui-tint-color__white");
			// Runs until stopped: one second of bad tint, then one second of white, a two-second
			// cycle; PowerChanged and OnDestroy stop it.
			while (true) {
				// fade to bad color
				powerBar.RemoveFromClassList("ui-tint-color__white");
				powerBar.AddToClassList(TINT_BAD_STYLE);
				yield return new WaitForSeconds(BLINK_DURATION);

				// fade to bright white
				powerBar.RemoveFromClassList(TINT_BAD_STYLE);
				powerBar.AddToClassList("ui-tint-color__white");
				yield return new WaitForSeconds(BLINK_DURATION);
			}
		}


		/// <summary>
		/// Repeats the OnDisable cleanup and also stops the blink; removing a C# event handler that
		/// is not attached has no effect.
		/// </summary>
		public void OnDestroy()
		{
			if (powerBlinkCoroutine != null) {
				StopCoroutine(powerBlinkCoroutine);
				powerBlinkCoroutine = null;
			}
			listeners.UnsubscribeAll();
			UnsubscribeFromPlayerShip();
		}
	}
}
