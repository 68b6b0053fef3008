/*
 * Turns interval ticks from an auto mechanic into refill material and shows the fill level on a
 * diode. IntervalActivation picks an amount from the module's switch mode, clamps the new count
 * into the module's range and raises the action's OnVisualUpdate. VisualUpdate reads the count
 * back as a fraction for the diode. PowerChange moves the switch from Overdrive back to Run when
 * power goes off.
 */
using SYSALIN.Client.Ship.Views;
using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules.AutoMechanic
{
    public class AutoMechanicFeedback : MonoBehaviour
    {
        [SerializeField] public AutoMechanicModule autoMechanicModule;

        [SerializeField] public AutoMechanicAction autoMechanicAction;

        [SerializeField] public ProgressionBasedDiode progressionIndicatingDiode;

        public UnityEvent OnIntervalActivation;

        public void Reset()
        {
            // Reset finds the module two levels up and the action one level up, so the component
            // must sit in that hierarchy layout.
            autoMechanicModule = transform.parent.parent.GetComponentInChildren<AutoMechanicModule>();
            autoMechanicAction = transform.parent.GetComponentInChildren<AutoMechanicAction>();
            progressionIndicatingDiode = GetComponentInChildren<ProgressionBasedDiode>();
        }

        public void Start()
        {
            autoMechanicModule.ModulePowerState.Handler += PowerChange;
            OnIntervalActivation.AddListener(IntervalActivation);

            // Calling PowerChange with the current value applies the rule at once instead of
            // waiting for a change.
            PowerChange(autoMechanicModule.ModulePowerState.Val);
        }

        //On Interval Triggered
        public void IntervalActivation()
        {
            float eff;
            // Any mode without a case, such as Off, adds nothing.
            eff = autoMechanicModule.CurrentSwitchMode switch
            {
                AutoMechanicModule.SwitchMode.Reduced => autoMechanicModule.GetCurrentLowerReplenishValue(),
                AutoMechanicModule.SwitchMode.Run => autoMechanicModule.GetCurrentStandardReplenishValue(),
                AutoMechanicModule.SwitchMode.Overdrive => autoMechanicModule.GetCurrentOverdriveReplenishValue(),
                _ => 0f
            };

            // The (int) cast drops the fraction before clamping: count 8, max 10 and eff 3.9 give
            // 8 + 3 = 11, which is clamped to 10.
            autoMechanicModule.RefillMaterialCount =
                Mathf.Clamp(autoMechanicModule.RefillMaterialCount + (int)eff, 0,
                    autoMechanicModule.MaxMaterialCount);

            autoMechanicAction.OnVisualUpdate
                .Invoke(); //Too many things are tied to Material Count - explicit to the user updating this value.
        }

        public void VisualUpdate()
        {
            if (autoMechanicModule == null) return;

            // The float cast gives a true fraction, e.g. 5 of 10 gives 0.5 where integer division
            // would give 0.
            var fillFraction = autoMechanicModule.RefillMaterialCount / (float)autoMechanicModule.MaxMaterialCount;

            progressionIndicatingDiode.UpdateValue(
                fillFraction);
        }

        public void OnDestroy()
        {
            if (autoMechanicModule == null) return;
            autoMechanicModule.ModulePowerState.Handler -= PowerChange;
        }

        #region Resposives

        public void PowerChange(bool isOn)
        {
            // Only power loss while in Overdrive forces the switch to Run; other modes and
            // power-on leave it alone.
            if (autoMechanicModule.CurrentSwitchMode == AutoMechanicModule.SwitchMode.Overdrive && !isOn)
            {
                autoMechanicModule.SetModuleSwitchPositionEvent.Invoke((int)AutoMechanicModule.SwitchMode.Run);
            }
        }

        #endregion
    }
}
