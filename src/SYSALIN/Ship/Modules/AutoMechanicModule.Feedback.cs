using UnityEngine;
using UnityEngine.Events;

namespace SYSALIN.Ship.Modules
{
    public partial class AutoMechanicModule
    {
        [SerializeField] public float lowerReplenishValue;
        [SerializeField] public float standardReplenishValue;
        [SerializeField] public float overdriveReplenishValue;

        /// <summary>
        /// The materials the mechanic holds for repairs, and the most it can hold.
        /// </summary>
        [SerializeField] public int RefillMaterialCount;
        [SerializeField] public int MaxMaterialCount;

        private ModulePowerStateValue _modulePowerState;
        private UnityEvent<int> _setModuleSwitchPositionEvent;

        /// <summary>
        /// The position the module's switch stands at.
        /// </summary>
        public SwitchMode CurrentSwitchMode;

        public ModulePowerStateValue ModulePowerState => _modulePowerState ??= new ModulePowerStateValue(this);

        /// <summary>
        /// Moves the module's switch to the position given (a SwitchMode as int).
        /// </summary>
        public UnityEvent<int> SetModuleSwitchPositionEvent
        {
            get
            {
                if (_setModuleSwitchPositionEvent == null)
                {
                    _setModuleSwitchPositionEvent = new UnityEvent<int>();
                    _setModuleSwitchPositionEvent.AddListener(position => CurrentSwitchMode = (SwitchMode)position);
                }
                return _setModuleSwitchPositionEvent;
            }
        }

        /// <summary>
        /// The materials one interval adds in each switch position: the set amount, scaled by
        /// the module's effectivity (a percentage) once it has one.
        /// </summary>
        public float GetCurrentLowerReplenishValue() => lowerReplenishValue * EffectivityFactor;

        public float GetCurrentStandardReplenishValue() => standardReplenishValue * EffectivityFactor;

        public float GetCurrentOverdriveReplenishValue() => overdriveReplenishValue * EffectivityFactor;

        private float EffectivityFactor => Effectivity is null ? 1f : Effectivity.value / 100f;
    }
}
