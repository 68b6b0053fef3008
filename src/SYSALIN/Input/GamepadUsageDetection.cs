using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public class GamepadUsageDetection
    {
        /// <summary>
        /// Weight used by SetGamepadUsageWeighted when deciding the active device.
        /// </summary>
        public int _weight;
        public float _gamepadLastUpdateTime;

        public string _deviceID;
        public bool _usingGamepad;

        /// <summary>
        /// Read-only view of _usingGamepad; callers switch it through SetGamepadUsage.
        /// </summary>
        public bool UsingGamepad => _usingGamepad;

        public string GamepadDeviceID => _deviceID;

        public void Tick()
        {
        }

        public void Update()
        {
        }

        // input action map update will call this function.
        // We detect gamepad and keyboard mouse usage according to here.
        public void UpdateLastDeviceUsage()
        {
        }

        public void DetectDeviceID()
        {
        }

        public void ChangeDeviceID(string ID)
        {
        }

        /// <summary>
        /// Returns a double timestamp, while the gamepad time is kept as a float.
        /// </summary>
        public double KeyboardMouseLastUsageTime()
        {
            return default;
        }

        public void SetGamepadUsageWeighted(bool use)
        {
        }

        public void SetGamepadUsage(bool use)
        {
        }

        public void GamepadListen()
        {
        }

        public void UpdateGamepadTime()
        {
        }
    }
}
