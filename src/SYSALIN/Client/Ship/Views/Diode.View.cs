using FMODUnity;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    /// <summary>
    /// A diode switched by a named view (colour and blinking) with its sound.
    /// </summary>
    public partial class Diode
    {
        [SerializeField] public EventReference operatingSound;
        [SerializeField] public EventReference stopSound;

        /// <summary>
        /// The view shown last; null until the first ChangeView.
        /// </summary>
        public ColorView? _currentView;

        /// <summary>
        /// Powers the diode and shows the view: green is positive and steady, red negative and
        /// steady, blinking red negative and fast blinking. The sound plays only when the view
        /// changes.
        /// </summary>
        public void ChangeView(ColorView view, SoundType sound)
        {
            if (_currentView == view)
            {
                return;
            }

            _currentView = view;
            SetPowerState(true);
            switch (view)
            {
                case ColorView.Green:
                    SetPoweredColor(DiodeSetting.ColorState.Positive);
                    SetDiodeAnimState(DiodeSetting.AnimState.Constant);
                    break;
                case ColorView.Red:
                    SetPoweredColor(DiodeSetting.ColorState.Negative);
                    SetDiodeAnimState(DiodeSetting.AnimState.Constant);
                    break;
                case ColorView.Blink_Red:
                    SetPoweredColor(DiodeSetting.ColorState.Negative);
                    SetDiodeAnimState(DiodeSetting.AnimState.FastBlink);
                    break;
            }

            var soundEvent = sound == SoundType.Op ? operatingSound : stopSound;
            if (!soundEvent.IsNull)
            {
                RuntimeManager.PlayOneShotAttached(soundEvent, gameObject);
            }
        }
    }
}
