// Stand-in for the Unity engine (UnityEngine.Input, KeyCode): the legacy input manager. No device here: keys, buttons, axes, the mouse and clicks on IMGUI controls are what a test or the example sets.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Key codes of the legacy input manager.</summary>
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Clear = 12,
        Return = 13,
        Pause = 19,
        Escape = 27,
        Space = 32,
        Exclaim = 33,
        DoubleQuote = 34,
        Hash = 35,
        Dollar = 36,
        Percent = 37,
        Ampersand = 38,
        Quote = 39,
        LeftParen = 40,
        RightParen = 41,
        Asterisk = 42,
        Plus = 43,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Colon = 58,
        Semicolon = 59,
        Less = 60,
        Equals = 61,
        Greater = 62,
        Question = 63,
        At = 64,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        Caret = 94,
        Underscore = 95,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        LeftCurlyBracket = 123,
        Pipe = 124,
        RightCurlyBracket = 125,
        Tilde = 126,
        Delete = 127,
        Keypad0 = 256,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262,
        Keypad7 = 263,
        Keypad8 = 264,
        Keypad9 = 265,
        KeypadPeriod = 266,
        KeypadDivide = 267,
        KeypadMultiply = 268,
        KeypadMinus = 269,
        KeypadPlus = 270,
        KeypadEnter = 271,
        KeypadEquals = 272,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Insert = 277,
        Home = 278,
        End = 279,
        PageUp = 280,
        PageDown = 281,
        F1 = 282,
        F2 = 283,
        F3 = 284,
        F4 = 285,
        F5 = 286,
        F6 = 287,
        F7 = 288,
        F8 = 289,
        F9 = 290,
        F10 = 291,
        F11 = 292,
        F12 = 293,
        F13 = 294,
        F14 = 295,
        F15 = 296,
        Numlock = 300,
        CapsLock = 301,
        ScrollLock = 302,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306,
        RightAlt = 307,
        LeftAlt = 308,
        RightCommand = 309,
        RightApple = 309,
        LeftCommand = 310,
        LeftApple = 310,
        LeftWindows = 311,
        RightWindows = 312,
        AltGr = 313,
        Help = 315,
        Print = 316,
        SysReq = 317,
        Break = 318,
        Menu = 319,
        Mouse0 = 323,
        Mouse1 = 324,
        Mouse2 = 325,
        Mouse3 = 326,
        Mouse4 = 327,
        Mouse5 = 328,
        Mouse6 = 329,
        JoystickButton0 = 330,
        JoystickButton1 = 331,
        JoystickButton2 = 332,
        JoystickButton3 = 333,
        JoystickButton4 = 334,
        JoystickButton5 = 335,
        JoystickButton6 = 336,
        JoystickButton7 = 337,
        JoystickButton8 = 338,
        JoystickButton9 = 339,
        JoystickButton10 = 340,
        JoystickButton11 = 341,
        JoystickButton12 = 342,
        JoystickButton13 = 343,
        JoystickButton14 = 344,
        JoystickButton15 = 345,
        JoystickButton16 = 346,
        JoystickButton17 = 347,
        JoystickButton18 = 348,
        JoystickButton19 = 349
    }

    /// <summary>The legacy input manager. Set state with SetKey, SetMouseButton, SetAxis and mousePosition; a press shows in GetKeyDown during the next frame.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        private static readonly List<KeyValuePair<KeyCode, bool>> s_Pending = new List<KeyValuePair<KeyCode, bool>>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static readonly List<string> s_PendingGUIClicks = new List<string>();
        private static readonly List<string> s_GUIClicks = new List<string>();

        /// <summary>
        /// mousePosition, mouseScrollDelta and inputString are settable here for tests; in Unity
        /// all three are read-only and come from the devices.
        /// </summary>
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }
        /// <summary>
        /// Always true in this stub, whatever devices exist; Unity reports whether a mouse is
        /// detected.
        /// </summary>
        public static bool mousePresent => true;
        /// <summary>
        /// Touch is fixed off here: touchSupported is always false and touchCount always 0, where
        /// Unity reports the device's touch support and current touches.
        /// </summary>
        public static bool touchSupported => false;
        public static int touchCount => 0;
        public static string inputString { get; set; } = string.Empty;
        public static bool anyKey => s_Held.Count > 0;
        public static bool anyKeyDown => s_Down.Count > 0;

        /// <summary>Presses or releases a key (or mouse button, KeyCode.Mouse0..6) from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            s_Pending.Add(new KeyValuePair<KeyCode, bool>(key, pressed));
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            SetKey(KeyCode.Mouse0 + button, pressed);
        }

        /// <summary>Clicks the IMGUI control (GUI/GUILayout Button, Toggle, Toolbar entry) with that label in the next frame's GUI pass.</summary>
        public static void ClickGUI(string label)
        {
            s_PendingGUIClicks.Add(label);
        }

        internal static bool HasGUIClicks => s_GUIClicks.Count > 0;

        internal static bool TakeGUIClick(string label) => s_GUIClicks.Remove(label);

        /// <summary>A click that no control took in its frame's GUI pass is lost.</summary>
        internal static void EndGUIPass() => s_GUIClicks.Clear();

        /// <summary>Sets the value GetAxis and GetAxisRaw hand back.</summary>
        public static void SetAxis(string axisName, float value)
        {
            s_Axes[axisName] = value;
        }

        public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
        /// <summary>
        /// A name that does not parse to a KeyCode gives false here, where Unity throws
        /// ArgumentException; names are matched against enum names with spaces removed, so Unity
        /// names such as "up" or "[1]" do not resolve.
        /// </summary>
        public static bool GetKey(string name) { return TryParse(name, out KeyCode k) && GetKey(k); }
        public static bool GetKeyDown(string name) { return TryParse(name, out KeyCode k) && GetKeyDown(k); }
        public static bool GetKeyUp(string name) { return TryParse(name, out KeyCode k) && GetKeyUp(k); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        /// <summary>
        /// An axis never set reads 0 here, where Unity throws ArgumentException for an axis not set
        /// up in the Input Manager; no smoothing is applied, so GetAxisRaw returns the same value.
        /// </summary>
        public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        /// <summary>
        /// GetButton is true while the axis of that name is non-zero; GetButtonDown and GetButtonUp
        /// always return false, unlike Unity, which reports the frame a virtual button goes down or
        /// up.
        /// </summary>
        public static bool GetButton(string buttonName) { return GetAxis(buttonName) != 0f; }
        public static bool GetButtonDown(string buttonName) { return false; }
        public static bool GetButtonUp(string buttonName) { return false; }

        public static void ResetInputAxes()
        {
            s_Axes.Clear();
            s_Held.Clear();
        }

        private static bool TryParse(string name, out KeyCode key)
        {
            key = KeyCode.None;
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            string n = name.Replace(" ", string.Empty);
            if (n.Length == 1 && char.IsDigit(n[0]))
            {
                n = "Alpha" + n;
            }
            return System.Enum.TryParse(n, true, out key);
        }

        /// <summary>Start of a frame: the presses and releases set since the last frame take effect.</summary>
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyValuePair<KeyCode, bool> p in s_Pending)
            {
                if (p.Value && s_Held.Add(p.Key))
                {
                    s_Down.Add(p.Key);
                }
                else if (!p.Value && s_Held.Remove(p.Key))
                {
                    s_Up.Add(p.Key);
                }
            }
            s_Pending.Clear();
            s_GUIClicks.Clear();
            s_GUIClicks.AddRange(s_PendingGUIClicks);
            s_PendingGUIClicks.Clear();
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Pending.Clear();
            s_Axes.Clear();
            s_PendingGUIClicks.Clear();
            s_GUIClicks.Clear();
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
            inputString = string.Empty;
        }
    }
}
