using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode
    {
        /// <summary>
        /// Whether the diode is powered; setting it powers it on or off.
        /// </summary>
        public bool On
        {
            get => isDiodePowered;
            set => SetPowerState(value);
        }

        /// <summary>
        /// The level a stepped indicator shows; 0 powers the diode off, any higher level on.
        /// </summary>
        public int Power
        {
            get => _powerLevel;
            set
            {
                _powerLevel = value;
                SetPowerState(value > 0);
            }
        }

        private int _powerLevel;

        public void ToggleDiode(bool on) => SetPowerState(on);

        public void SetActive(bool active) => SetPowerState(active);

        public void SetColor(DiodeSetting.ColorState colorState) => SetPoweredColor(colorState);

        /// <summary>
        /// Tweens the diode to a color of the caller's own instead of one of the setting's.
        /// </summary>
        public void SetColor(Color color)
        {
            if (_targetColor == color)
            {
                return;
            }
            _targetColor = color;
            _tweenProgress = 0f;
        }

        public void SetAnimation(DiodeSetting.AnimState animState) => SetDiodeAnimState(animState);
    }
}
