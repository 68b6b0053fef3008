/*
 * Shows the void drive's jump charge as a scaled slider, a percentage label and a diode colour.
 * Start finds the room's VoidJumpSystem and listens for state entries: entering Engaging flashes
 * the diode, and any other state empties the slider and label. Update waits until the system
 * exposes a VoidDriveModule, then subscribes the slider and the label to its OnChargeChanged once.
 * While _useDiode is set, Update also recolours the diode and label whenever the charge changes.
 * Awake records the slider's original scale so charge scales from that baseline.
 */
using SYSALIN.Client.Ship.Views;
using SYSALIN.Ship.Modules;
using Gameplay.Ship.VoidJump;
using TMPro;
using UI;
using UnityEngine;
using Sirenix.OdinInspector;
using System.Runtime.CompilerServices;

public partial class VoidJumpChargeMeter : MonoBehaviour
{
    [UnityEngine.SerializeField] public Transform scalableSlider;
    [UnityEngine.SerializeField] public Diode diodeController;
    [UnityEngine.SerializeField] public TextMeshPro chargePercentageLabel;
    
    /// <summary>
    /// This is null until Update finds the module, and being non-null stops the charge handlers
    /// from being subscribed again.
    /// </summary>
    public VoidDriveModule _voidDriveModule;
    /// <summary>
    /// This starts at 0, so a charge of exactly 0 does not trigger a colour update.
    /// </summary>
    public float _lastCharge;
    /// <summary>
    /// This starts at white, so the first real colour always differs from it and is applied.
    /// </summary>
    public Color _lastColor;
    public Vector3 _defaultSliderScale;
    public VoidJumpSystem _voidJumpSystem;
    public bool _useDiode = true;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        // The scale is captured in Awake before any charge changes it, because SetSliderScale
        // multiplies from this value.
        _defaultSliderScale = scalableSlider.localScale;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual void Start()
    {
        _lastCharge = 0;
        _lastColor = Color.white;
        // This requires a parent Cell whose room provides a VoidJumpSystem; otherwise the chained
        // calls fail.
        _voidJumpSystem = GetComponentInParent<Cell>().room.GetVoidJumpSystem();
        _voidJumpSystem.OnVoidJumpStateEnter += OnStateChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDestroy()
    {
        if (_voidJumpSystem)
            _voidJumpSystem.OnVoidJumpStateEnter -= OnStateChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnStateChanged(VoidJumpState newState)
    {
        // A null state counts as not Engaging and resets the meter.
        if (newState?.StateKind == VoidJumpStateKind.Engaging)
        {
            if (_useDiode)
                diodeController.DisplayAndFadeOut();
            return;
        }
        
        SetSliderScale(0);
        SetLabel(string.Empty);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSliderScale(float scale)
    {
        // Example: a default scale of (1, 2, 1) with a scale of 0.5 gives (0.5, 1, 0.5), so every
        // axis is scaled.
        scalableSlider.localScale = _defaultSliderScale * scale;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLabel(string label)
    {
        if (!chargePercentageLabel)
            return;

        chargePercentageLabel.text = label;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLabel(float value)
    {
        SetLabel(GetValueAsPercentageString(value));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Update()
    {
        if (_voidDriveModule == null)
        {
            if (_voidJumpSystem?.VoidDriveModule)
            {
                _voidDriveModule = _voidJumpSystem.VoidDriveModule;
                // Both method groups match a float event, so the SetLabel(float) overload is the
                // one subscribed.
                _voidDriveModule.OnChargeChanged += SetSliderScale;
                _voidDriveModule.OnChargeChanged += SetLabel;
            }
        }
        
        if (_useDiode)
            MatchLabelColorToDiodeColor();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MatchLabelColorToDiodeColor()
    {
        if (!chargePercentageLabel || _voidDriveModule == null)
            return;
        
        float charge = _voidDriveModule.JumpCharge;
        
        // The exact comparison lets an unchanged charge skip the colour work on every frame.
        if (charge == _lastCharge)
            return;

        _lastCharge = charge;
        
        SetDiodeColor(charge);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetDiodeColor(float charge)
    {
        Color newColor;
        
        // A recently used drive shows green regardless of its charge.
        if (_voidDriveModule.UsedRecently)
        {
            newColor = DiodeView.DIODE_GREEN;
        }
        else
        {
            // A charge of 0.333 or less is green, above 0.333 is yellow and above 0.666 is red;
            // for example, 0.5 gives yellow and 0.7 gives red.
            newColor = DiodeView.DIODE_GREEN;
            if (charge > 0.333f)
                newColor = DiodeView.DIODE_YELLOW;
            if (charge > 0.666f)
                newColor = DiodeView.DIODE_RED;
        }

        // The diode flashes only when the colour actually changes, not on every charge change.
        if (newColor == _lastColor)
            return;

        _lastColor = newColor;

        diodeController.NewColor = newColor;
        diodeController.DisplayAndFadeOut();
        
        chargePercentageLabel.color = newColor;
    }
}
