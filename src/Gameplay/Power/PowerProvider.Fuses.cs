using System;
using Gameplay.Defects;
using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// A reactor's fuses and defects: the output its fuses sustain, and news of its defects.
    /// </summary>
    public partial class PowerProvider
    {
        /// <summary>
        /// The fuses that full output needs; 0 takes the fuse manager's socket count.
        /// </summary>
        [SerializeField] public int fusesForFullOutput;

        private PowerFuseManager _powerFuseManager;
        private DefectSystem _defectProvider;
        private Action _onDefectStackChange;

        /// <summary>
        /// The reactor's fuse manager on it or below it; null for a provider without fuses.
        /// </summary>
        public PowerFuseManager PowerFuseManager =>
            _powerFuseManager != null ? _powerFuseManager : (_powerFuseManager = GetComponentInChildren<PowerFuseManager>());

        /// <summary>
        /// The defect system on the provider or above it; null without one.
        /// </summary>
        public DefectSystem CurrentDefectProvider =>
            _defectProvider != null ? _defectProvider : (_defectProvider = GetComponentInParent<DefectSystem>());

        /// <summary>
        /// Raised whenever a defect of the provider occurs, moves on, or is resolved.
        /// </summary>
        public event Action OnDefectStackChange
        {
            add
            {
                if (_onDefectStackChange == null && CurrentDefectProvider != null)
                {
                    CurrentDefectProvider.OnDefectOccurred += DefectStackChanged;
                    CurrentDefectProvider.OnDefectResolved += DefectStackChanged;
                    CurrentDefectProvider.OnDefectResolutionState += DefectStackChanged;
                }
                _onDefectStackChange += value;
            }
            remove => _onDefectStackChange -= value;
        }

        public void DefectStackChanged(Defect defect)
        {
            _onDefectStackChange?.Invoke();
        }

        /// <summary>
        /// The fuses full output needs.
        /// </summary>
        public int DefaultValueDamagedFuse =>
            fusesForFullOutput > 0 ? fusesForFullOutput : (PowerFuseManager != null ? PowerFuseManager.FuseSocketCount : 0);

        /// <summary>
        /// The power provided now.
        /// </summary>
        public int ProvideValue => PowerProvided != null ? PowerProvided.Value : 0;

        /// <summary>
        /// The power at full output.
        /// </summary>
        public int MaxValue => PowerProvided != null ? PowerProvided.BaseValue : 0;

        /// <summary>
        /// The power the present fuses sustain: full output shared out over the fuses it needs.
        /// </summary>
        public int DefaultValue
        {
            get
            {
                var needed = DefaultValueDamagedFuse;
                if (needed <= 0 || PowerFuseManager == null)
                {
                    return MaxValue;
                }
                return MaxValue * Mathf.Min(PowerFuseManager.FusePresentCount, needed) / needed;
            }
        }
    }
}
