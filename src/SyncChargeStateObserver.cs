/*
 * Reflects a module's activation sync state on a diode and on FMOD emitters. Charging blinks the
 * diode and loops a sound. Success turns it green, plays the success sounds and a one-shot, and
 * failure turns it red and plays the fail sounds. Any other state turns the diode off and stops
 * the loop.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;

using SYSALIN.Client.Ship.Views;
using FMODUnity;
public partial class SyncChargeStateObserver : MonoBehaviour
{
    [SerializeField] public Diode diodeController;

    [SerializeField] public StudioEventEmitter[] syncLoopSounds;
    [SerializeField] public StudioEventEmitter[] syncSuccessSounds;
    [SerializeField] public StudioEventEmitter[] syncFailSounds;

    public const float FEEDBACK_DURATION = 3f;

    public ActivationSyncState _currentState;

    public void OnSyncStateChanged(ActivationSyncState state)
    {
        _currentState = state;
        if (_currentState == ActivationSyncState.Charging)
        {
            SetDiodeState(DiodeState.Blink);
            PlayStudioEvent(syncLoopSounds, true);
        }
        else if (_currentState == ActivationSyncState.Success)
        {
            SetDiodeState(DiodeState.Green);
            PlayStudioEvent(syncLoopSounds, false);
            PlayStudioEvent(syncSuccessSounds, true);
            AudioManager.OnPlayerShip.PlayOneShot("Module_Sync");
            // waitFor is given the 3 s duration, a check that the then-current state still counts
            // as succeeded, and the action that stops the success sounds.
            StartCoroutine(waitFor(FEEDBACK_DURATION, () => _currentState.IsSucceeded(), () => PlayStudioEvent(syncSuccessSounds, false)));
        }
        else if (_currentState == ActivationSyncState.Failure)
        {
            SetDiodeState(DiodeState.Red);
            PlayStudioEvent(syncLoopSounds, false);
            PlayStudioEvent(syncFailSounds, true);
            // Same pattern as success: waitFor gets the duration, a failed-state check and the
            // action that stops the fail sounds.
            StartCoroutine(waitFor(FEEDBACK_DURATION, () => _currentState.IsFailed(), () => PlayStudioEvent(syncFailSounds, false)));
        }
        else
        {
            SetDiodeState(DiodeState.Off);
            PlayStudioEvent(syncLoopSounds, false);
        }
    }

    public void PlayStudioEvent(StudioEventEmitter[] emitters, bool play)
    {
        // Null entries in the array are skipped.
        for (int i = 0; i < emitters.Length; i++)
        {
            var emitter = emitters[i];
            if (emitter != null)
            {
                if (play)
                    emitter.Play();
                else
                    emitter.Stop();
            }
        }
    }

    public void SetDiodeState(DiodeState state)
    {
        // Diode changes are dropped when no controller is assigned.
        if (diodeController != null)
            diodeController.SetDiodeState(state);
    }

    /// <summary>
    /// SetDiodeState passes this nested enum to the diode controller.
    /// </summary>
    public enum DiodeState : byte { Off, Blink, Red, Green }
}
