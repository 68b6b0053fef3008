// Stand-in for the Input System package (UnityEngine.InputSystem): PlayerInput and InputValue, forwarding triggered actions to the player's object.
using System;
using System.Collections.Generic;
using UnityEngine.InputSystem.Users;
using UnityEngine.InputSystem.Utilities;

namespace UnityEngine.InputSystem
{
    /// <summary>How a <see cref="PlayerInput"/> tells its object about actions.</summary>
    public enum PlayerNotifications
    {
        SendMessages,
        BroadcastMessages,
        InvokeUnityEvents,
        InvokeCSharpEvents
    }

    /// <summary>The value of an action as handed to an "On&lt;Action&gt;" message.</summary>
    public class InputValue
    {
        private readonly object m_Value;

        public InputValue(InputAction.CallbackContext context)
        {
            m_Value = context.ReadValueAsObject();
        }

        public InputValue(object value)
        {
            m_Value = value;
        }

        public object Get() => m_Value;

        public TValue Get<TValue>() where TValue : struct => InputValueConversion.Convert<TValue>(m_Value);

        public bool isPressed => InputValueConversion.Magnitude(m_Value) >= InputSystem.settings.defaultButtonPressPoint;
    }

    /// <summary>
    /// One player's input: owns an action asset, enables its current map while enabled, and hands triggered
    /// actions on as messages ("On" + action name with an <see cref="InputValue"/>) or C# events.
    /// </summary>
    public class PlayerInput : MonoBehaviour
    {
        private static readonly List<PlayerInput> s_AllActivePlayers = new List<PlayerInput>();

        [SerializeField] internal InputActionAsset m_Actions;
        [SerializeField] internal PlayerNotifications m_NotificationBehavior;
        [SerializeField] internal string m_DefaultControlScheme;
        [SerializeField] internal string m_DefaultActionMap;
        [SerializeField] internal bool m_NeverAutoSwitchControlSchemes;
        private InputActionMap m_CurrentActionMap;
        private string m_CurrentControlScheme;
        private bool m_InputActive;
        private bool m_Enabled;
        private InputUser m_User;
        private readonly List<InputDevice> m_Devices = new List<InputDevice>();

        static PlayerInput()
        {
            Engine.Resetting += s_AllActivePlayers.Clear;
        }

        public event Action<InputAction.CallbackContext> onActionTriggered;
        public event Action<PlayerInput> onControlsChanged;
        /// <summary>
        /// In this stub, neither onDeviceLost nor onDeviceRegained is ever raised. Unity raises
        /// them when a paired device disconnects or comes back.
        /// </summary>
        public event Action<PlayerInput> onDeviceLost;
        public event Action<PlayerInput> onDeviceRegained;

        public static ReadOnlyArray<PlayerInput> all => new ReadOnlyArray<PlayerInput>(s_AllActivePlayers.ToArray());

        public static bool isSinglePlayer => s_AllActivePlayers.Count <= 1;

        public static PlayerInput GetPlayerByIndex(int playerIndex) => s_AllActivePlayers.Find(p => p.playerIndex == playerIndex);

        public InputActionAsset actions
        {
            get => m_Actions;
            set
            {
                if (m_Actions == value)
                {
                    return;
                }
                var wasEnabled = m_Enabled;
                if (wasEnabled)
                {
                    Unhook();
                }
                m_Actions = value;
                m_CurrentActionMap = null;
                if (wasEnabled)
                {
                    Hook();
                }
            }
        }

        public PlayerNotifications notificationBehavior
        {
            get => m_NotificationBehavior;
            set => m_NotificationBehavior = value;
        }

        public string defaultControlScheme
        {
            get => m_DefaultControlScheme;
            set => m_DefaultControlScheme = value;
        }

        public string defaultActionMap
        {
            get => m_DefaultActionMap;
            set => m_DefaultActionMap = value;
        }

        public bool neverAutoSwitchControlSchemes
        {
            get => m_NeverAutoSwitchControlSchemes;
            set => m_NeverAutoSwitchControlSchemes = value;
        }

        public InputActionMap currentActionMap
        {
            get => m_CurrentActionMap;
            set
            {
                if (m_CurrentActionMap == value)
                {
                    return;
                }
                var wasActive = m_InputActive;
                m_CurrentActionMap?.Disable();
                m_CurrentActionMap = value;
                if (wasActive)
                {
                    m_CurrentActionMap?.Enable();
                }
            }
        }

        public string currentControlScheme => m_CurrentControlScheme;

        public int playerIndex => s_AllActivePlayers.IndexOf(this);

        public bool inputIsActive => m_InputActive;

        /// <summary>
        /// m_User is never assigned in this stub, so this always returns the default, invalid user.
        /// Unity pairs the player's devices with an InputUser.
        /// </summary>
        public InputUser user => m_User;

        public ReadOnlyArray<InputDevice> devices => new ReadOnlyArray<InputDevice>(m_Devices.ToArray());

        /// <summary>
        /// This is a fixed false in this stub. Unity returns true when devices required by the
        /// active control scheme are not paired with the player.
        /// </summary>
        public bool hasMissingRequiredDevices => false;

        public UI.InputSystemUIInputModule uiInputModule { get; set; }

        public void SwitchCurrentActionMap(string mapNameOrId)
        {
            if (m_Actions == null)
            {
                Debug.LogError($"Cannot switch to actions '{mapNameOrId}'; input is not enabled");
                return;
            }
            var map = m_Actions.FindActionMap(mapNameOrId);
            if (map == null)
            {
                Debug.LogError($"Cannot find action map '{mapNameOrId}' in actions '{m_Actions}'");
                return;
            }
            currentActionMap = map;
        }

        public bool SwitchCurrentControlScheme(params InputDevice[] devices)
        {
            // This keeps the current scheme, or the default one, and ignores whether it fits the
            // given devices. Unity instead searches for a control scheme that matches them. This
            // overload also always returns true.
            return SwitchCurrentControlScheme(m_CurrentControlScheme ?? m_DefaultControlScheme, devices);
        }

        public bool SwitchCurrentControlScheme(string controlScheme, params InputDevice[] devices)
        {
            m_Devices.Clear();
            if (devices != null)
            {
                m_Devices.AddRange(devices);
            }
            var changed = m_CurrentControlScheme != controlScheme;
            m_CurrentControlScheme = controlScheme;
            if (m_Actions != null && !string.IsNullOrEmpty(controlScheme))
            {
                m_Actions.bindingMask = InputBinding.MaskByGroup(controlScheme);
            }
            if (changed)
            {
                onControlsChanged?.Invoke(this);
            }
            return true;
        }

        public void ActivateInput()
        {
            if (m_CurrentActionMap == null && m_Actions != null)
            {
                if (!string.IsNullOrEmpty(m_DefaultActionMap))
                {
                    m_CurrentActionMap = m_Actions.FindActionMap(m_DefaultActionMap);
                }
                else if (m_Actions.m_ActionMaps.Count > 0)
                {
                    m_CurrentActionMap = m_Actions.m_ActionMaps[0];
                }
            }
            m_InputActive = true;
            m_CurrentActionMap?.Enable();
        }

        public void DeactivateInput()
        {
            m_CurrentActionMap?.Disable();
            m_InputActive = false;
        }

        private void OnEnable()
        {
            m_Enabled = true;
            if (!s_AllActivePlayers.Contains(this))
            {
                s_AllActivePlayers.Add(this);
            }
            if (m_CurrentControlScheme == null && !string.IsNullOrEmpty(m_DefaultControlScheme))
            {
                m_CurrentControlScheme = m_DefaultControlScheme;
            }
            Hook();
        }

        private void OnDisable()
        {
            m_Enabled = false;
            Unhook();
            s_AllActivePlayers.Remove(this);
        }

        private void Hook()
        {
            if (m_Actions == null)
            {
                return;
            }
            m_Actions.actionTriggered += OnActionTriggered;
            ActivateInput();
        }

        private void Unhook()
        {
            if (m_Actions == null)
            {
                return;
            }
            m_Actions.actionTriggered -= OnActionTriggered;
            DeactivateInput();
        }

        private void OnActionTriggered(InputAction.CallbackContext context)
        {
            // No case here handles InvokeUnityEvents, so that setting notifies nothing in this
            // stub. Unity invokes the UnityEvent configured for each action.
            switch (m_NotificationBehavior)
            {
                case PlayerNotifications.SendMessages:
                case PlayerNotifications.BroadcastMessages:
                    var isButton = context.action.type == InputActionType.Button;
                    if (context.performed || (context.canceled && !isButton))
                    {
                        var message = "On" + context.action.name.Replace(" ", string.Empty);
                        var value = new InputValue(context);
                        if (m_NotificationBehavior == PlayerNotifications.SendMessages)
                        {
                            gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            gameObject.BroadcastMessage(message, value, SendMessageOptions.DontRequireReceiver);
                        }
                    }
                    break;
                case PlayerNotifications.InvokeCSharpEvents:
                    onActionTriggered?.Invoke(context);
                    break;
            }
        }
    }
}
