/*
 * Shows a fraction as the width of a fill element, and can follow an OrbitObject's bar values.
 * StartTracking registers change callbacks on the tracked MaxBar and BarFillValue. Each change
 * divides the current value by the cached maximum and sends the result through FillValue to
 * SetProgress. A value that comes from UXML is stored without touching layout and is applied when
 * the element attaches to a panel.
 */
using SYSALIN.Space;

using Opsive.UltimateCharacterController.Traits;
using Photon.Pun;
using UI.Core;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class BarFillVE : StateVE
{
    public VisualElement BarFill;
    /// <summary>
    /// The fraction of the bar, later shown as a percent of the bar's width.
    /// </summary>
    public float _fillValue;
    public OrbitObject _tracking;
    public float _maxValue;

    /// <summary>
    /// Setting this resizes BarFill at once, so BarFill must already be assigned.
    /// </summary>
    public float FillValue
    {
        get => _fillValue;
        set
        {
            _fillValue = value;
            SetProgress(value);
        }
    }
    public BarFillVE()
    {
        RegisterCallback<AttachToPanelEvent>(Setup);
    }
    public void Setup(AttachToPanelEvent ve)
    {
        SetProgress(FillValue);
    }

    public void SetProgress(float f)
    {
        // The fraction is scaled to a percent width, so 0.4 becomes 40%.
        BarFill.style.width = new Length(f * 100, LengthUnit.Percent);
    }

    public void StartTracking(OrbitObject oo)
    {
        // Dropping any earlier source first means the element never listens to two objects, and
        // tracking the same object again does not register its callbacks twice.
        StopTracking();

        _tracking = oo;
        _tracking.MaxBar.RegisterValueChangedCallback(OnMaxBarChanged);
        _tracking.BarFillValue.RegisterValueChangedCallback(OnBarFillValueChanged);
    }

    private void OnMaxBarChanged(ChangeEvent<float> evt) => OnTrackedMaxValueUpdated();

    private void OnBarFillValueChanged(ChangeEvent<float> evt) => OnTrackedValueUpdated(evt.previousValue, evt.newValue);

    public void StopTracking()
    {
        if (_tracking != null)
        {
            // These are the same methods registered in StartTracking, so the callbacks
            // registered there stop firing after StopTracking.
            _tracking.MaxBar.UnregisterValueChangedCallback(OnMaxBarChanged);
            _tracking.BarFillValue.UnregisterValueChangedCallback(OnBarFillValueChanged);
            _tracking = null;
        }
    }

    public void OnTrackedMaxValueUpdated()
    {
        // The maximum is cached here, and OnTrackedValueUpdated reads only this cached copy.
        _maxValue = _tracking.MaxBar.value;
        FillValue = _tracking.BarFillValue.value.SafeDivision(_maxValue);
    }

    public void OnTrackedValueUpdated(float oldValue, float newValue)
    {
        // StartTracking does not read the maximum itself, so the ratio uses the tracked maximum
        // only after a MaxBar change has run OnTrackedMaxValueUpdated.
        FillValue = newValue.SafeDivision(_maxValue);
    }

    public new class UxmlTraits : VisualElement.UxmlTraits
    {
        public UxmlFloatAttributeDescription FillValue = new() { name = nameof(FillValue) };

        public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
        {
            base.Init(ve, bag, cc);

            float _fillValue = this.FillValue.GetValueFromBag(bag, cc);
            if (ve is BarFillVE bfve)
                bfve._fillValue = _fillValue;
        }
    }
}
