// Stand-in for the Input System package (UnityEngine.InputSystem): devices whose controls keep what the example or a test sets.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>An input device: the root of a control tree. No hardware is read; controls change only through their SetValue/Press/Release.</summary>
    public class InputDevice : InputControl
    {
        private static int s_NextDeviceId = 1;
        private readonly List<InputControl> m_AllControls = new List<InputControl>();
        private int m_UpdatedFrame = -1;

        public InputDevice()
        {
            m_Device = this;
            // Every device of one type gets the same name here, so two keyboards both sit at
            // /Keyboard; the real package numbers further devices of a layout, as Keyboard1.
            m_Name = GetType().Name;
            m_Layout = GetType().Name;
            deviceId = s_NextDeviceId++;
        }

        public int deviceId { get; }
        public bool added => InputSystem.ContainsDevice(this);
        public bool enabled { get; internal set; } = true;
        /// <summary>
        /// These three are fixed at false here; the real package reports them from the device and
        /// its backend, so a platform keyboard is native there.
        /// </summary>
        public bool canRunInBackground => false;
        public bool native => false;
        public bool remote => false;
        public double lastUpdateTime { get; private set; }
        public bool wasUpdatedThisFrame => m_UpdatedFrame == Time.frameCount;
        public ReadOnlyArray<InputControl> allControls => new ReadOnlyArray<InputControl>(m_AllControls.ToArray());
        public override Type valueType => typeof(byte[]);
        /// <summary>
        /// Fixed at zero here; the real device gives the size of its state block.
        /// </summary>
        public override int valueSizeInBytes => 0;

        public override object ReadValueAsObject() => null;

        /// <summary>Makes this device the <c>current</c> one of its kind.</summary>
        public virtual void MakeCurrent()
        {
        }

        internal void RegisterControl(InputControl control) => m_AllControls.Add(control);

        internal void MarkUpdated()
        {
            m_UpdatedFrame = Time.frameCount;
            lastUpdateTime = Time.realtimeSinceStartup;
        }

        internal TControl Add<TControl>(string name, string layout, string displayName = null) where TControl : InputControl, new()
        {
            var control = AddChild(new TControl(), name, layout, displayName);
            if (control is Vector2Control vector)
            {
                vector.Build();
            }
            return control;
        }

        internal virtual void OnRemoved()
        {
        }
    }

    /// <summary>A keyboard. <see cref="current"/> starts as a keyboard with every key released.</summary>
    public class Keyboard : InputDevice
    {
        private static Keyboard s_Current;
        private readonly Dictionary<Key, KeyControl> m_Keys = new Dictionary<Key, KeyControl>();

        public Keyboard()
        {
            foreach (Key key in Enum.GetValues(typeof(Key)))
            {
                if (key == Key.None || key == Key.IMESelected || m_Keys.ContainsKey(key))
                {
                    continue;
                }
                var name = key.ToString();
                // Names are the Key enum names with a lowered first letter, so Digit1 becomes
                // digit1; the real package names the digit keys 1 to 0, so a path such as
                // <Keyboard>/1 finds no key here.
                var control = Add<KeyControl>(char.ToLowerInvariant(name[0]) + name.Substring(1), "Key", name);
                control.keyCode = key;
                m_Keys[key] = control;
            }
            anyKey = Add<AnyKeyControl>("anyKey", "AnyKey", "Any Key");
        }

        public static Keyboard current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
            // The setter is public here, while in the real package current changes only through
            // MakeCurrent and device activity and cannot be set from outside.
            set => s_Current = value;
        }

        public AnyKeyControl anyKey { get; }

        public IEnumerable<KeyControl> allKeys => m_Keys.Values;

        public KeyControl this[Key key] => m_Keys.TryGetValue(key, out var control) ? control : throw new ArgumentOutOfRangeException(nameof(key));

        public event Action<char> onTextInput;

        /// <summary>Stand-in entry point: delivers typed text to <see cref="onTextInput"/>.</summary>
        public void SendText(string text)
        {
            foreach (var character in text)
            {
                onTextInput?.Invoke(character);
            }
        }

        public override void MakeCurrent() => s_Current = this;

        internal override void OnRemoved()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }

        public KeyControl spaceKey => this[Key.Space];
        public KeyControl enterKey => this[Key.Enter];
        public KeyControl tabKey => this[Key.Tab];
        public KeyControl backquoteKey => this[Key.Backquote];
        public KeyControl quoteKey => this[Key.Quote];
        public KeyControl semicolonKey => this[Key.Semicolon];
        public KeyControl commaKey => this[Key.Comma];
        public KeyControl periodKey => this[Key.Period];
        public KeyControl slashKey => this[Key.Slash];
        public KeyControl backslashKey => this[Key.Backslash];
        public KeyControl leftBracketKey => this[Key.LeftBracket];
        public KeyControl rightBracketKey => this[Key.RightBracket];
        public KeyControl minusKey => this[Key.Minus];
        public KeyControl equalsKey => this[Key.Equals];
        public KeyControl aKey => this[Key.A];
        public KeyControl bKey => this[Key.B];
        public KeyControl cKey => this[Key.C];
        public KeyControl dKey => this[Key.D];
        public KeyControl eKey => this[Key.E];
        public KeyControl fKey => this[Key.F];
        public KeyControl gKey => this[Key.G];
        public KeyControl hKey => this[Key.H];
        public KeyControl iKey => this[Key.I];
        public KeyControl jKey => this[Key.J];
        public KeyControl kKey => this[Key.K];
        public KeyControl lKey => this[Key.L];
        public KeyControl mKey => this[Key.M];
        public KeyControl nKey => this[Key.N];
        public KeyControl oKey => this[Key.O];
        public KeyControl pKey => this[Key.P];
        public KeyControl qKey => this[Key.Q];
        public KeyControl rKey => this[Key.R];
        public KeyControl sKey => this[Key.S];
        public KeyControl tKey => this[Key.T];
        public KeyControl uKey => this[Key.U];
        public KeyControl vKey => this[Key.V];
        public KeyControl wKey => this[Key.W];
        public KeyControl xKey => this[Key.X];
        public KeyControl yKey => this[Key.Y];
        public KeyControl zKey => this[Key.Z];
        public KeyControl digit1Key => this[Key.Digit1];
        public KeyControl digit2Key => this[Key.Digit2];
        public KeyControl digit3Key => this[Key.Digit3];
        public KeyControl digit4Key => this[Key.Digit4];
        public KeyControl digit5Key => this[Key.Digit5];
        public KeyControl digit6Key => this[Key.Digit6];
        public KeyControl digit7Key => this[Key.Digit7];
        public KeyControl digit8Key => this[Key.Digit8];
        public KeyControl digit9Key => this[Key.Digit9];
        public KeyControl digit0Key => this[Key.Digit0];
        public KeyControl leftShiftKey => this[Key.LeftShift];
        public KeyControl rightShiftKey => this[Key.RightShift];
        public KeyControl leftAltKey => this[Key.LeftAlt];
        public KeyControl rightAltKey => this[Key.RightAlt];
        public KeyControl leftCtrlKey => this[Key.LeftCtrl];
        public KeyControl rightCtrlKey => this[Key.RightCtrl];
        public KeyControl leftMetaKey => this[Key.LeftMeta];
        public KeyControl rightMetaKey => this[Key.RightMeta];
        public KeyControl contextMenuKey => this[Key.ContextMenu];
        public KeyControl escapeKey => this[Key.Escape];
        public KeyControl leftArrowKey => this[Key.LeftArrow];
        public KeyControl rightArrowKey => this[Key.RightArrow];
        public KeyControl upArrowKey => this[Key.UpArrow];
        public KeyControl downArrowKey => this[Key.DownArrow];
        public KeyControl backspaceKey => this[Key.Backspace];
        public KeyControl pageDownKey => this[Key.PageDown];
        public KeyControl pageUpKey => this[Key.PageUp];
        public KeyControl homeKey => this[Key.Home];
        public KeyControl endKey => this[Key.End];
        public KeyControl insertKey => this[Key.Insert];
        public KeyControl deleteKey => this[Key.Delete];
        public KeyControl capsLockKey => this[Key.CapsLock];
        public KeyControl numLockKey => this[Key.NumLock];
        public KeyControl printScreenKey => this[Key.PrintScreen];
        public KeyControl scrollLockKey => this[Key.ScrollLock];
        public KeyControl pauseKey => this[Key.Pause];
        public KeyControl numpadEnterKey => this[Key.NumpadEnter];
        public KeyControl numpadDivideKey => this[Key.NumpadDivide];
        public KeyControl numpadMultiplyKey => this[Key.NumpadMultiply];
        public KeyControl numpadPlusKey => this[Key.NumpadPlus];
        public KeyControl numpadMinusKey => this[Key.NumpadMinus];
        public KeyControl numpadPeriodKey => this[Key.NumpadPeriod];
        public KeyControl numpadEqualsKey => this[Key.NumpadEquals];
        public KeyControl numpad0Key => this[Key.Numpad0];
        public KeyControl numpad1Key => this[Key.Numpad1];
        public KeyControl numpad2Key => this[Key.Numpad2];
        public KeyControl numpad3Key => this[Key.Numpad3];
        public KeyControl numpad4Key => this[Key.Numpad4];
        public KeyControl numpad5Key => this[Key.Numpad5];
        public KeyControl numpad6Key => this[Key.Numpad6];
        public KeyControl numpad7Key => this[Key.Numpad7];
        public KeyControl numpad8Key => this[Key.Numpad8];
        public KeyControl numpad9Key => this[Key.Numpad9];
        public KeyControl f1Key => this[Key.F1];
        public KeyControl f2Key => this[Key.F2];
        public KeyControl f3Key => this[Key.F3];
        public KeyControl f4Key => this[Key.F4];
        public KeyControl f5Key => this[Key.F5];
        public KeyControl f6Key => this[Key.F6];
        public KeyControl f7Key => this[Key.F7];
        public KeyControl f8Key => this[Key.F8];
        public KeyControl f9Key => this[Key.F9];
        public KeyControl f10Key => this[Key.F10];
        public KeyControl f11Key => this[Key.F11];
        public KeyControl f12Key => this[Key.F12];
        public KeyControl oem1Key => this[Key.OEM1];
        public KeyControl oem2Key => this[Key.OEM2];
        public KeyControl oem3Key => this[Key.OEM3];
        public KeyControl oem4Key => this[Key.OEM4];
        public KeyControl oem5Key => this[Key.OEM5];
    }

    /// <summary>A pointing device with a position, a delta and a press.</summary>
    public class Pointer : InputDevice
    {
        private static Pointer s_Current;

        public Pointer()
        {
            position = Add<Vector2Control>("position", "Vector2", "Position");
            delta = Add<DeltaControl>("delta", "Delta", "Delta");
            press = Add<ButtonControl>("press", "Button", "Press");
        }

        public static Pointer current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
            set => s_Current = value;
        }

        public Vector2Control position { get; }
        public DeltaControl delta { get; }
        public ButtonControl press { get; }

        public override void MakeCurrent() => s_Current = this;

        internal override void OnRemoved()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    /// <summary>A mouse. <see cref="current"/> starts as a mouse at (0, 0) with every button released.</summary>
    public class Mouse : Pointer
    {
        private static Mouse s_Current;

        public Mouse()
        {
            scroll = Add<DeltaControl>("scroll", "Delta", "Scroll");
            leftButton = Add<ButtonControl>("leftButton", "Button", "Left Button");
            rightButton = Add<ButtonControl>("rightButton", "Button", "Right Button");
            middleButton = Add<ButtonControl>("middleButton", "Button", "Middle Button");
            forwardButton = Add<ButtonControl>("forwardButton", "Button", "Forward");
            backButton = Add<ButtonControl>("backButton", "Button", "Back");
        }

        public static new Mouse current
        {
            get
            {
                InputSystem.EnsureInitialized();
                return s_Current;
            }
            set => s_Current = value;
        }

        public DeltaControl scroll { get; }
        public ButtonControl leftButton { get; }
        public ButtonControl rightButton { get; }
        public ButtonControl middleButton { get; }
        public ButtonControl forwardButton { get; }
        public ButtonControl backButton { get; }

        /// <summary>
        /// The position control changes at once here; the real package asks the platform to move
        /// the cursor, and the position control follows only in a later input update.
        /// </summary>
        public void WarpCursorPosition(Vector2 position) => this.position.SetValue(position);

        public override void MakeCurrent()
        {
            base.MakeCurrent();
            s_Current = this;
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    /// <summary>A touch screen (none is attached unless a test adds one).</summary>
    public class Touchscreen : Pointer
    {
        private static Touchscreen s_Current;

        public static new Touchscreen current
        {
            get => s_Current;
            set => s_Current = value;
        }

        public override void MakeCurrent()
        {
            base.MakeCurrent();
            s_Current = this;
        }

        internal override void OnRemoved()
        {
            base.OnRemoved();
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    /// <summary>The buttons of a gamepad, by position.</summary>
    public enum GamepadButton
    {
        DpadUp = 0,
        DpadDown = 1,
        DpadLeft = 2,
        DpadRight = 3,
        North = 4,
        East = 5,
        South = 6,
        West = 7,
        LeftStick = 8,
        RightStick = 9,
        LeftShoulder = 10,
        RightShoulder = 11,
        Start = 12,
        Select = 13,
        LeftTrigger = 32,
        RightTrigger = 33,
        X = West,
        Y = North,
        A = South,
        B = East,
        Cross = South,
        Square = West,
        Triangle = North,
        Circle = East
    }

    /// <summary>A gamepad. None is attached unless a test adds one (<see cref="InputSystem.AddDevice{TDevice}"/>) or sets <see cref="current"/>.</summary>
    public class Gamepad : InputDevice
    {
        private static Gamepad s_Current;

        public Gamepad()
        {
            buttonSouth = Add<ButtonControl>("buttonSouth", "Button", "Button South");
            buttonEast = Add<ButtonControl>("buttonEast", "Button", "Button East");
            buttonNorth = Add<ButtonControl>("buttonNorth", "Button", "Button North");
            buttonWest = Add<ButtonControl>("buttonWest", "Button", "Button West");
            leftStick = Add<StickControl>("leftStick", "Stick", "Left Stick");
            rightStick = Add<StickControl>("rightStick", "Stick", "Right Stick");
            dpad = Add<DpadControl>("dpad", "Dpad", "D-Pad");
            leftTrigger = Add<ButtonControl>("leftTrigger", "Button", "Left Trigger");
            rightTrigger = Add<ButtonControl>("rightTrigger", "Button", "Right Trigger");
            leftShoulder = Add<ButtonControl>("leftShoulder", "Button", "Left Shoulder");
            rightShoulder = Add<ButtonControl>("rightShoulder", "Button", "Right Shoulder");
            leftStickButton = Add<ButtonControl>("leftStickPress", "Button", "Left Stick Press");
            rightStickButton = Add<ButtonControl>("rightStickPress", "Button", "Right Stick Press");
            startButton = Add<ButtonControl>("start", "Button", "Start");
            selectButton = Add<ButtonControl>("select", "Button", "Select");
        }

        public static Gamepad current
        {
            get => s_Current;
            set => s_Current = value;
        }

        public static ReadOnlyArray<Gamepad> all => InputSystem.DevicesOfType<Gamepad>();

        public ButtonControl buttonSouth { get; }
        public ButtonControl buttonEast { get; }
        public ButtonControl buttonNorth { get; }
        public ButtonControl buttonWest { get; }
        public ButtonControl aButton => buttonSouth;
        public ButtonControl bButton => buttonEast;
        public ButtonControl xButton => buttonWest;
        public ButtonControl yButton => buttonNorth;
        public ButtonControl crossButton => buttonSouth;
        public ButtonControl circleButton => buttonEast;
        public ButtonControl squareButton => buttonWest;
        public ButtonControl triangleButton => buttonNorth;
        public StickControl leftStick { get; }
        public StickControl rightStick { get; }
        public DpadControl dpad { get; }
        public ButtonControl leftTrigger { get; }
        public ButtonControl rightTrigger { get; }
        public ButtonControl leftShoulder { get; }
        public ButtonControl rightShoulder { get; }
        public ButtonControl leftStickButton { get; }
        public ButtonControl rightStickButton { get; }
        public ButtonControl startButton { get; }
        public ButtonControl selectButton { get; }

        /// <summary>The rumble speeds last set; no motor is driven.</summary>
        public float lowFrequencyMotorSpeed { get; private set; }
        public float highFrequencyMotorSpeed { get; private set; }
        public bool hapticsPaused { get; private set; }

        public ButtonControl this[GamepadButton button]
        {
            get
            {
                switch (button)
                {
                    case GamepadButton.North: return buttonNorth;
                    case GamepadButton.South: return buttonSouth;
                    case GamepadButton.East: return buttonEast;
                    case GamepadButton.West: return buttonWest;
                    case GamepadButton.DpadUp: return dpad.up;
                    case GamepadButton.DpadDown: return dpad.down;
                    case GamepadButton.DpadLeft: return dpad.left;
                    case GamepadButton.DpadRight: return dpad.right;
                    case GamepadButton.LeftStick: return leftStickButton;
                    case GamepadButton.RightStick: return rightStickButton;
                    case GamepadButton.LeftShoulder: return leftShoulder;
                    case GamepadButton.RightShoulder: return rightShoulder;
                    case GamepadButton.Start: return startButton;
                    case GamepadButton.Select: return selectButton;
                    case GamepadButton.LeftTrigger: return leftTrigger;
                    case GamepadButton.RightTrigger: return rightTrigger;
                    default: throw new ArgumentOutOfRangeException(nameof(button));
                }
            }
        }

        public void SetMotorSpeeds(float lowFrequency, float highFrequency)
        {
            lowFrequencyMotorSpeed = lowFrequency;
            highFrequencyMotorSpeed = highFrequency;
        }

        public void PauseHaptics() => hapticsPaused = true;

        public void ResumeHaptics() => hapticsPaused = false;

        public void ResetHaptics()
        {
            SetMotorSpeeds(0f, 0f);
            hapticsPaused = false;
        }

        public override void MakeCurrent() => s_Current = this;

        internal override void OnRemoved()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }

    /// <summary>A joystick (none is attached unless a test adds one).</summary>
    public class Joystick : InputDevice
    {
        private static Joystick s_Current;

        public Joystick()
        {
            stick = Add<StickControl>("stick", "Stick", "Stick");
            trigger = Add<ButtonControl>("trigger", "Button", "Trigger");
        }

        public static Joystick current
        {
            get => s_Current;
            set => s_Current = value;
        }

        public static ReadOnlyArray<Joystick> all => InputSystem.DevicesOfType<Joystick>();

        public StickControl stick { get; }
        public ButtonControl trigger { get; }

        public override void MakeCurrent() => s_Current = this;

        internal override void OnRemoved()
        {
            if (s_Current == this)
            {
                s_Current = null;
            }
        }
    }
}
