/*
 * Shows a heatsink magazine's heat on a warning bar and a fill bar, both driven by chargeHeat over
 * coolingThreshold. It also sets a color for the heat state and drives a thermometer with a mapped
 * temperature label. Awake subscribes to the controller's screen state, and OnScreenActive wires
 * five heatsink events to OnUpdateHUD, which reads every value afresh on each call. All of this
 * returns early while _heatsink is null.
 */
using Gameplay.CompositeWeapons;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


namespace SYSALIN.Client.Player.HUD
{
  public class HeatSinkGizmo : MonoBehaviour
  {
    [Header("Refs")]
    [SerializeField] public HUD_WeaponControlScreen controller;

    [Header("Heat bar")]
    [SerializeField] public RectTransform mainBar;
    [SerializeField] public Image         mainBarFill;
    [SerializeField] public TMP_Text      temperatureLabel;
    [SerializeField] public RectTransform safetyLine;

    [Header("Fire hazard")]
    [SerializeField] public RectTransform heatSinkWarningBar;   // 'in danger' UI element.
    [SerializeField] public TMP_Text      safetyOverrideState;
    [SerializeField] public GameObject    heatsinkGroup;
    [SerializeField] public Image         heatSinkBarFill;
    [SerializeField] public Color         defaultSafeColor;
    [SerializeField] public Color         fireHazardColor;
    [SerializeField] public Color         fireCriticalColor;
    [SerializeField] public GameObject    emergencyCoolingWarning;

    // Const
    public const float HEAT_TO_TEMPERATURE_FACTOR = 600.0f; // 600F :DD

    // Refs
    public HeatsinkMagazine _heatsink;

    public void Awake()
    {
      // Subscribed once in Awake; OnScreenActive then decides whether heatsink events reach the
      // HUD.
      controller.OnScreenActive += OnScreenActive;
    }

    public void OnScreenActive(bool active)
    {
      if (GetHeatsinkMagazine() == null)
      {
        return;
      }

      if (active == false)
      {
        _heatsink.onCoolingEnded      -= OnUpdateHUD;
        _heatsink.OnHeat              -= OnUpdateHUD;
        _heatsink.OnCritFireOverride  -= OnUpdateHUD;
        _heatsink.OnDischargeStarted  -= OnUpdateHUD;
        _heatsink.onCoolingActiveBegin        -= OnUpdateHUD;

        return;
      }
      _heatsink.onCoolingEnded      += OnUpdateHUD;
      _heatsink.OnHeat              += OnUpdateHUD;
      _heatsink.OnCritFireOverride  += OnUpdateHUD;
      _heatsink.OnDischargeStarted  += OnUpdateHUD;
      _heatsink.onCoolingActiveBegin        += OnUpdateHUD;

      // Refreshes once on activation instead of waiting for a heatsink event.
      OnUpdateHUD();
    }

    public HeatsinkMagazine GetHeatsinkMagazine()
    {
      return _heatsink;
    }

    public void OnUpdateHUD()
    {
      if (GetHeatsinkMagazine() == null)
      {
        // :O No heatsink
        return;
      }

      emergencyCoolingWarning.SetActive(_heatsink.critFireOverride);

      // Clamped to 0..1, so chargeHeat 15 over a threshold of 10 gives 1.0.
      var fillAnchor      = Mathf.Clamp01((float) _heatsink.chargeHeat / _heatsink.coolingThreshold);
      LeanTween.value(heatSinkWarningBar.gameObject, heatSinkWarningBar.anchorMax.y, fillAnchor, 0.2f)
               .setOnUpdate((float val) => { heatSinkWarningBar.anchorMax = new (1.0f, val); });
      // The position is reset to zero before the tweens act on it.
      heatSinkWarningBar.anchoredPosition = Vector2.zero;

      const float FILL_SPEED = 0.272f;
      // Fills to chargeHeat over coolingThreshold; 5 over 20 gives 0.25.
      LeanTween.value(heatSinkBarFill.gameObject,
                      heatSinkBarFill.fillAmount,
                      (float) _heatsink.chargeHeat / _heatsink.coolingThreshold,
                      FILL_SPEED)
               .setOnUpdate((float val) => { heatSinkBarFill.fillAmount = val; });

      // NOTE: When cooling, but the heatsink stack is still counted as full, keep the warning bar.
      if (_heatsink.coolingTick == false
      ||  _heatsink.charge != _heatsink.capacity)
      {
        // Outside the case kept by the note, the warning bar's position and anchor are both
        // tweened to zero, collapsing it.
        this.LeanTween(() => heatSinkWarningBar.anchoredPosition,
                     (Vector2 val) => { heatSinkWarningBar.anchoredPosition = val; },
                     Vector2.zero, 0.2f);
        this.LeanTween(() => heatSinkWarningBar.anchorMax,
                     (Vector2 val) => { heatSinkWarningBar.anchorMax = val; },
                     Vector2.zero, 0.2f);
      }

      // :>
      if (_heatsink.charge == _heatsink.capacity)
      {
        // A full charge wins over heat. Heat within 1 of the threshold shows the hazard color;
        // with a threshold of 10, chargeHeat 9 shows it.
        heatSinkBarFill.color = fireCriticalColor;
      }
      else if (_heatsink.chargeHeat >= _heatsink.coolingThreshold - 1.0f)
      {
        heatSinkBarFill.color = fireHazardColor;
      }
      else
      {
        heatSinkBarFill.color = defaultSafeColor;
      }

      // The group is hidden on every update.
      heatsinkGroup.SetActive(false);

      // Update the thermometer in the more advanced section
      float heatAmount            = 0.4f + ((float) _heatsink.chargeHeatNormal * 0.8f); // map the normal value to our set values
      // heatAmount is 0.4 plus 0.8 times the normalized heat: 0 maps to 0.4, 0.5 to 0.8 and 1 to
      // 1.2.
      LeanTween.value(mainBarFill.gameObject, mainBarFill.fillAmount,
                      heatAmount, 0.575f)
               .setOnUpdate((float val) => { mainBarFill.fillAmount = val; });
      // 0.8 times 600 shows 480°F. Normalized heat from 0 to 1 gives labels from 240°F to 720°F.
      temperatureLabel.text = $"{(int) (heatAmount * HEAT_TO_TEMPERATURE_FACTOR)}°F";
    }
  }
}
