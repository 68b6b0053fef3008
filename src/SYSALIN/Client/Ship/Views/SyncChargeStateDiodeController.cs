/*
 * Shows the charge state of a void drive's two engines on two diode arrays, driven by the module's
 * sync-state event. Start-charging lights a slow-blinking first segment of that engine's diodes,
 * stop-charging powers them off, and fully-charged fast-blinks them, or every diode once both
 * engines are full. The engine affected is read from LastChangedEngineIndex.
 */
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace SYSALIN.Client.Ship.Views
{
    public class SyncChargeStateDiodeController : MonoBehaviour
    {
        [SerializeField] public VoidDriveModule voidDriveModule;

        [SerializeField] public int rightEngineIndex;
        [SerializeField] public Diode[] rightEngineDiodes;

        [SerializeField] public int leftEngineIndex;
        [SerializeField] public Diode[] leftEngineDiodes;

        public bool inSyncChargeState;

        public void Start()
        {
            // Subscribe to events of voidDriveModule, like activation sync states

            voidDriveModule.OnImpulseSyncStateChanged -= OnImpulseSyncChanged;
            // Removing before adding ensures this handler is attached only once.
            voidDriveModule.OnImpulseSyncStateChanged += OnImpulseSyncChanged;
        }

        public void OnDestroy()
        {
            // Unsubscribe from events of voidDriveModule, like activation sync states
            if (voidDriveModule != null)
            {
                voidDriveModule.OnImpulseSyncStateChanged -= OnImpulseSyncChanged;
            }
        }

        public void OnImpulseSyncChanged(VoidDriveModule voidDriveModule, ActivationSyncState syncState)
        {
            // Sync states other than the three listed are ignored.
            switch (syncState)
            {
                case ActivationSyncState.EngineStartedCharging:
                    HandleEngineStartCharging(voidDriveModule.LastChangedEngineIndex);
                    break;
                case ActivationSyncState.EngineStopCharging:
                    HandleEngineStopCharging(voidDriveModule.LastChangedEngineIndex);
                    break;
                case ActivationSyncState.EngineFullyCharged:
                    HandleEngineFullyCharged(voidDriveModule.LastChangedEngineIndex);
                    break;
            }
        }

        public void HandleEngineStartCharging(int engineIndex)
        {
            // Turns every diode of the engine off, then powers and slow-blinks its first few
            // diodes.
            UpdateDiodesForEngine(engineIndex, GetDiodesByEngineIndex(engineIndex));
        }

        public void HandleEngineStopCharging(int engineIndex)
        {
            Diode[] diodes = GetDiodesByEngineIndex(engineIndex);

            foreach (var diode in diodes)
            {
                // Power off only; the blink state is left to TurnPowerOff, which resets the
                // animation to Constant.
                diode.SetPowerState(false);
            }
        }

        public void HandleEngineFullyCharged(int engineIndex)
        {
            Diode[] diodes = GetDiodesByEngineIndex(engineIndex);

            // The both-engines check comes first, and blinking every diode replaces the
            // single-engine blink.
            if (voidDriveModule.IsBothEnginesFullyCharged)
            {
                Debug.Log($"Both engines fully charged. Flashing Diodes!");
                BlinkAllDiodesFast();
                return;
            }

            foreach (var diode in diodes)
            {
                // The null-conditional skips empty slots in the array.
                diode?.StartBlinkFast();
            }

            Debug.Log($"{voidDriveModule.NameOfEngineByIndex(engineIndex)} fully charged.");
        }

        public Diode[] GetDiodesByEngineIndex(int engineIndex)
        {
            // Index 0 maps to the left array, 1 to the right, and any other index gives null.
            switch (engineIndex)
            {
                case 0:
                    return leftEngineDiodes;
                case 1:
                    return rightEngineDiodes;
                default:
                    return null;
            }
        }

        public void UpdateDiodesForEngine(int engineIndex, Diode[] diodes)
        {
            foreach (var diode in diodes)
            {
                diode.SetPowerState(false);
            }

            // Engine 0 lights its first 2 diodes and every other index lights 1; for example,
            // engine 1 starting to charge powers off all its diodes, then slow-blinks only
            // diodes[0]. The array must hold at least that many entries.
            int indexToUpdate = engineIndex == 0 ? 2 : 1;

            for (int i = 0; i < indexToUpdate; ++i)
            {
                diodes[i].SetPowerState(true);
                diodes[i].StartBlinkSlow();
            }
        }

        public void BlinkAllDiodesFast()
        {
            // Each diode is powered before it blinks, so diodes that stop-charging turned off come
            // back on.
            foreach (var diode in leftEngineDiodes)
            {
                diode.SetPowerState(true);
                diode.StartBlinkFast();
            }

            foreach (var diode in rightEngineDiodes)
            {
                diode.SetPowerState(true);
                diode.StartBlinkFast();
            }
        }
    }
}
