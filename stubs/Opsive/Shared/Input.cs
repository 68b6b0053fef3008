// Stand-in for the Opsive shared input (Opsive.Shared.Input): the player input component; buttons and axes read what was fed in.
namespace Opsive.Shared.Input
{
    using System.Collections.Generic;
    using Opsive.Shared.Events;
    using UnityEngine;

    /// <summary>
    /// The input that the character reads.
    /// </summary>
    public interface IPlayerInput
    {
        bool GetButton(string name);
        bool GetButtonDown(string name);
        bool GetButtonUp(string name);
        float GetAxis(string name);
        float GetAxisRaw(string name);
        Vector2 GetMousePosition();
    }

    /// <summary>
    /// Cursor and device state shared by the input components.
    /// </summary>
    public static class InputSystem
    {
        public static bool CursorVisible { get; private set; } = true;
        public static bool LookVectorChangesPrevented { get; private set; }

        public static void SetCursorVisible(bool visible)
        {
            CursorVisible = visible;
        }

        public static void PreventLookVectorChanges(bool prevent)
        {
            LookVectorChangesPrevented = prevent;
        }

        /// <summary>
        /// True while the last device used was the keyboard and mouse (the default on this machine).
        /// </summary>
        public static bool IsKeyboardMouse()
        {
            return true;
        }

        /// <summary>
        /// No input devices are attached to the stand-in, so there is no device of any type.
        /// </summary>
        public static T GetDevice<T>() where T : class
        {
            return null;
        }
    }

    /// <summary>
    /// The player's input. Buttons and axes answer what <see cref="SetButton"/> and <see cref="SetAxis"/> fed in
    /// (by a test or an input binding); gameplay input can be switched off.
    /// </summary>
    public class PlayerInput : MonoBehaviour, IPlayerInput
    {
        public static PlayerInput Instance { get; protected set; }

        private readonly Dictionary<string, bool> m_Buttons = new Dictionary<string, bool>();
        private readonly HashSet<string> m_ButtonsDown = new HashSet<string>();
        private readonly HashSet<string> m_ButtonsUp = new HashSet<string>();
        private readonly Dictionary<string, float> m_Axes = new Dictionary<string, float>();
        private Vector2 m_MousePosition;
        private bool m_GameplayInputEnabled = true;

        public bool GameplayInputEnabled => m_GameplayInputEnabled;
        public virtual bool CanCheckForController => true;

        /// <summary>
        /// Raised when an input action map is requested (start) or released (stop), with the map's
        /// name; the game's input request stack raises them through RaiseInputActionMapRequest.
        /// </summary>
        public event System.Action<string> InputActionMapRequestStart;
        public event System.Action<string> InputActionMapRequestStop;

        public void RaiseInputActionMapRequest(string mapName, bool start)
        {
            if (start)
            {
                InputActionMapRequestStart?.Invoke(mapName);
            }
            else
            {
                InputActionMapRequestStop?.Invoke(mapName);
            }
        }

        public virtual void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
        }

        public virtual void OnRespawn()
        {
            EnableGameplayInput(true);
        }

        /// <summary>
        /// Feeds a button state: a press counts as down this frame, a release as up.
        /// </summary>
        public void SetButton(string name, bool pressed)
        {
            m_Buttons.TryGetValue(name, out var was);
            m_Buttons[name] = pressed;
            if (pressed && !was)
            {
                m_ButtonsDown.Add(name);
            }
            else if (!pressed && was)
            {
                m_ButtonsUp.Add(name);
            }
        }

        public void SetAxis(string name, float value)
        {
            m_Axes[name] = value;
        }

        public void SetMousePosition(Vector2 position)
        {
            m_MousePosition = position;
        }

        /// <summary>
        /// Ends the frame's down and up states.
        /// </summary>
        public virtual void LateUpdate()
        {
            m_ButtonsDown.Clear();
            m_ButtonsUp.Clear();
        }

        public bool GetButton(string name) { return m_GameplayInputEnabled && GetButtonInternal(name); }
        public bool GetButtonDown(string name) { return m_GameplayInputEnabled && GetButtonDownInternal(name); }
        public bool GetButtonUp(string name) { return m_GameplayInputEnabled && GetButtonUpInternal(name); }
        public float GetAxis(string name) { return m_GameplayInputEnabled ? GetAxisInternal(name) : 0f; }
        public float GetAxisRaw(string name) { return m_GameplayInputEnabled ? GetAxisRawInternal(name) : 0f; }

        public virtual bool GetButtonInternal(string name) { return name != null && m_Buttons.TryGetValue(name, out var pressed) && pressed; }
        public virtual bool GetButtonDownInternal(string name) { return name != null && m_ButtonsDown.Contains(name); }
        public virtual bool GetButtonUpInternal(string name) { return name != null && m_ButtonsUp.Contains(name); }
        public virtual float GetAxisInternal(string name) { return name != null && m_Axes.TryGetValue(name, out var value) ? value : 0f; }
        public virtual float GetAxisRawInternal(string name) { return GetAxisInternal(name); }
        public virtual Vector2 GetMousePosition() { return m_MousePosition; }

        public virtual void EnableGameplayInput(bool enable)
        {
            EnablePlayerInput(enable);
        }

        protected void EnablePlayerInput(bool enable)
        {
            if (m_GameplayInputEnabled == enable)
            {
                return;
            }
            m_GameplayInputEnabled = enable;
            EventHandler.ExecuteEvent(gameObject, "OnEnableGameplayInput", enable);
        }

        public virtual void OnApplicationFocus(bool hasFocus)
        {
        }

        protected virtual void OnSwitchDevice(string deviceName, bool active)
        {
        }

        protected virtual void OnChangeActiveSlot(object slot, bool active)
        {
        }

        protected virtual void OnChangeActiveItemSet(int index, bool active)
        {
        }
    }
}
