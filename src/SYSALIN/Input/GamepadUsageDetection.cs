/*
 * Tracks whether the player is on a gamepad or on keyboard and mouse by comparing device update
 * times. Each Tick first records the current gamepad's latest update time, then compares it with
 * the later of the keyboard's and mouse's times. That answer feeds a weighted switch that flips
 * the mode only after SWITCH_WEIGHT consecutive disagreeing ticks. On a switch to gamepad it
 * stores the gamepad's layout, and on any switch it tells the interaction controller the new mode.
 */
using UnityEngine.InputSystem;

namespace SYSALIN.Input
{
    public class GamepadUsageDetection
    {
        public int _weight;
        public float _gamepadLastUpdateTime;

        public string _deviceID;
        public bool _usingGamepad;

        public bool UsingGamepad => _usingGamepad;

        public string GamepadDeviceID => _deviceID;

        public void Tick()
        {
            GamepadListen();
            Update();
        }

        public void Update()
        {
            UpdateLastDeviceUsage();
        }

        // input action map update will call this function.
        // We detect gamepad and keyboard mouse usage according to here.
        public void UpdateLastDeviceUsage()
        {
            // The gamepad wins only when its time is strictly later; equal times, such as both
            // zero with no devices present, count as keyboard and mouse.
            SetGamepadUsageWeighted(_gamepadLastUpdateTime > KeyboardMouseLastUsageTime());
        }

        public void DetectDeviceID()
        {
            var gamepad = Gamepad.current;
            // The stored ID is the gamepad's layout name, or null when no gamepad is current.
            ChangeDeviceID(gamepad != null ? gamepad.layout : null);
        }

        public void ChangeDeviceID(string ID)
        {
            _deviceID = ID;
        }

        public double KeyboardMouseLastUsageTime()
        {
            // A missing device counts as time 0, so the other device's time decides.
            double keyboard = Keyboard.current != null ? Keyboard.current.lastUpdateTime : 0;
            double mouse = Mouse.current != null ? Mouse.current.lastUpdateTime : 0;
            return System.Math.Max(keyboard, mouse);
        }

        /// <summary>
        /// Switches only after the same answer came a few times in a row, so one stray event of
        /// the other device does not flip the prompts.
        /// </summary>
        public void SetGamepadUsageWeighted(bool use)
        {
            if (use == _usingGamepad)
            {
                _weight = 0;
                return;
            }

            // Example: with _usingGamepad false, three ticks of true raise _weight to 1, 2 and 3,
            // and the third switches; one false tick in between resets it to 0.
            if (++_weight >= SWITCH_WEIGHT)
            {
                _weight = 0;
                SetGamepadUsage(use);
            }
        }

        public const int SWITCH_WEIGHT = 3;

        public void SetGamepadUsage(bool use)
        {
            _usingGamepad = use;
            if (use)
                DetectDeviceID();
            Client.Player.Interactions.InteractionController.SharedInstance.InteractModeChanged.Invoke(use ? Client.Player.Interactions.InteractionMode.Gamepad : Client.Player.Interactions.InteractionMode.MouseKeyboard);
        }

        public void GamepadListen()
        {
            UpdateGamepadTime();
        }

        public void UpdateGamepadTime()
        {
            var gamepad = Gamepad.current;
            // The time only moves forward, and it is stored as a float while the keyboard and
            // mouse times stay double.
            if (gamepad != null && gamepad.lastUpdateTime > _gamepadLastUpdateTime)
                _gamepadLastUpdateTime = (float)gamepad.lastUpdateTime;
        }
    }
}
