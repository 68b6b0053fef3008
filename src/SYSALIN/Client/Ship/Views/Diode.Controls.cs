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

        /// <summary>
        /// How bright the diode glows, 0 (dark) to 1; any glow powers it on.
        /// </summary>
        public float Emissive
        {
            get => isDiodePowered ? 1f : 0f;
            set => SetPowerState(value > 0f);
        }

        /// <summary>
        /// The states of a component the diode stands for: off while inactive, neutral while it
        /// cools down, positive while active.
        /// </summary>
        public void InActiveComponentDiode() => SetPoweredColorOff();

        public void CoolingDownComponentDiode() => SetPoweredColorNeutral();

        public void ActivatedComponentDiode() => SetPoweredColorPositive();

        /// <summary>
        /// An event happened: a blinking diode refreshes its blink color.
        /// </summary>
        public void Trigger() => TriggerBlinkEvent();

        /// <summary>
        /// Seconds this diode's animation runs ahead of its neighbours', so a row of diodes does
        /// not blink in step.
        /// </summary>
        public float timeOffset;

        /// <summary>
        /// Blinks fast while the weapon it shows fires, and shines steadily otherwise.
        /// </summary>
        public void SetFiring(bool firing)
        {
            SetDiodeAnimState(firing ? DiodeSetting.AnimState.FastBlink : DiodeSetting.AnimState.Constant);
        }

        /// <summary>
        /// Follows a weapon: powered, positive while it has a target and neutral without one; a
        /// random blink waits until <paramref name="timeStamp"/> before its next change.
        /// </summary>
        public void Sync(SYSALIN.Space.OrbitObject target, float timeStamp)
        {
            SetPowerState(true);
            SetPoweredColor(target != null ? DiodeSetting.ColorState.Positive : DiodeSetting.ColorState.Neutral);
            _blinkTimeStamp = timeStamp;
        }

        /// <summary>
        /// The color <see cref="DisplayAndFadeOut"/> shows.
        /// </summary>
        public Color NewColor;

        /// <summary>
        /// Lights up in <see cref="NewColor"/> at once, then tweens back to the setting's off color.
        /// </summary>
        public void DisplayAndFadeOut()
        {
            _currentColor = NewColor;
            UpdateMaterials(NewColor);
            _targetColor = setting != null ? setting.offColor : Color.black;
            _tweenProgress = 0f;
        }
    }
}
