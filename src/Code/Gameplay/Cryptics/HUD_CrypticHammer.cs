/*
 * Shows a CrypticHammer session. Activate subscribes to the game's tap, success and stop events,
 * and Update copies NormalizedProgress into a slider every frame. Each tap plays a one-shot FMOD
 * sound from the event reference. Success, or a stop without completion, calls Deactivate, which
 * unsubscribes, drops the game reference and hides the HUD. Because of that, the next Activate
 * does not attach the handlers a second time.
 */
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

namespace Code.Gameplay.Cryptics
{
    public class HUD_CrypticHammer : MonoBehaviour, IHUDCrypticCore
    {
        public CrypticHammer _hammerGame;
        [SerializeField] public Slider _minigameField;
        /// <summary>
        /// The string event path is marked to migrate into the EventReference below, and playback
        /// uses only that reference.
        /// </summary>
        [SerializeField, EventRef(MigrateTo = nameof(_successfulInputSoundEventReference))] public string _successfulInputSoundEvent;
        [SerializeField] public EventReference _successfulInputSoundEventReference;
        [SerializeField] public HUD_CrypticInfo _crypticInfo;
        [SerializeField] public TextMeshProUGUI _activityInfo;
        [SerializeField] public TextMeshProUGUI _interactingInfo;
        [SerializeField] public TextMeshProUGUI _quittingInfo;

        public HUD_CrypticInfo CrypticInfo => _crypticInfo;

        /// <summary>
        /// Takes the base CrypticCore type to satisfy IHUDCrypticCore; a core of another kind hides
        /// the HUD.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate(CrypticCore core)
        {
            // A core of another kind makes the cast give null, and the HUD then stays hidden.
            _hammerGame = core as CrypticHammer;
            if (_hammerGame == null)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
            ApplyCrypticInfo();
            _hammerGame.OnSuccessfulInput += OnSuccessfulInput;
            _hammerGame.OnSuccess += Success;
            _hammerGame.OnStoppedWithoutCompletion += Quit;
            // The slider is set here so it shows the current progress before the first Update
            // runs.
            _minigameField.value = _hammerGame.NormalizedProgress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplyCrypticInfo()
        {
            // Null is passed to the info component, and its three localized strings are then
            // copied into the labels.
            _crypticInfo.ApplyCrypticInfo(null);
            _activityInfo.text = _crypticInfo.ActivityInfo.String;
            _interactingInfo.text = _crypticInfo.InteractingInfo.String;
            _quittingInfo.text = _crypticInfo.QuittingInfo.String;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSuccessfulInput()
        {
            RuntimeManager.PlayOneShot(_successfulInputSoundEventReference);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Success(CrypticCore obj)
        {
            Deactivate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Quit(CrypticCore obj)
        {
            Deactivate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            if (_hammerGame != null)
                _minigameField.value = _hammerGame.NormalizedProgress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            // With this guard, a call made while no game is attached only clears the info and
            // hides the HUD.
            if (_hammerGame != null)
            {
                _hammerGame.OnSuccessfulInput -= OnSuccessfulInput;
                _hammerGame.OnSuccess -= Success;
                _hammerGame.OnStoppedWithoutCompletion -= Quit;
                _hammerGame = null;
            }
            _crypticInfo.Deactivate();
            gameObject.SetActive(false);
        }
    }
}
