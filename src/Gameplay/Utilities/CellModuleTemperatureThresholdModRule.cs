/*
 * Condition comparing the cell module's atmosphere temperature above its base against a threshold
 * derived from the optimal power. OnInitialize reads the data once, then registers a repeating
 * check every _attributeCheckInterval. Each check re-reads the data and asks the owning StatMod to
 * update. OnDestroy unregisters the check.
 */
using SYSALIN.Ship.Modules;
using Code.Utilities.Attributes;
using Single = System.Single;

namespace Gameplay.Utilities {
    [System.Serializable]
    public class CellModuleTemperatureThresholdModRule : ModDynamicCondition
    {
        [BoolToggleButtons("Less than", "Greater than")]
        [UnityEngine.SerializeField] public bool isLessThan;
        [UnityEngine.SerializeField] public float temperatureThreshold;
        [UnityEngine.SerializeField] public float _attributeCheckInterval;

        public CellModule targetCellModule;
        public RepeatEventScheduler.RepeatEventHandle attributeCheckHandle;
        public Gameplay.Atmosphere.AtmosphereValues atmosphereData;

        #region ModDynamicCondition implementation

        public override void OnInitialize()
        {
            UpdateData();
            // The atmosphere values are a copy, so each check reads them again before the owner
            // re-evaluates.
            attributeCheckHandle = RepeatEventScheduler.RegisterEvent(_attributeCheckInterval, () =>
            {
                UpdateData();
                RuleOwner.UpdateCondition();
            });
        }
        public override void OnDestroy()
        {
            // The null-conditional call allows OnDestroy when no check was ever registered.
            attributeCheckHandle?.Unregister();
        }
        public void UpdateData()
        {
            atmosphereData = targetCellModule.Shock.PowerSystem.AtmosphereValues;
            // Recomputed on every update, so it overwrites the serialized threshold. Example: with
            // OptimalPower 100, the value 110 is passed to TemperatureToPower.
            temperatureThreshold = atmosphereData.TemperatureToPower(atmosphereData.OptimalPower * 1.1f,1 );
        }
        public override bool ShouldApply()
        {
            // Example: RateTemperature 80 and BaseTemperature 20 give 60. With a threshold of 50,
            // the rule applies in greater-than mode and not in less-than mode. Equal values apply
            // in neither mode.
            var atmosphereTemp = atmosphereData.RateTemperature - atmosphereData.BaseTemperature;
            if (isLessThan) {
                if (atmosphereTemp < temperatureThreshold)
                    return true;
            }
            else {
                if (atmosphereTemp > temperatureThreshold)
                    return true;
            }
            return false;
        }

        public override string Description() { 
            // Shows the raw RateTemperature, not the difference that ShouldApply compares.
            return $"{targetCellModule.Shock.PowerSystem.AtmosphereValues.RateTemperature} {(isLessThan ? "Less Than" : "More Than")} {temperatureThreshold} {targetCellModule.Alias}"; }

        #endregion
        
    }
}
