using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UIElements;
using UnityEngine.InputSystem;
using UI.Chat;
using UI.Core;
using SYSALIN;
using Player = Photon.Realtime.Player;
using SYSALIN.Input;
using SYSALIN.Network;
using SYSALIN.UI;
using SYSALIN.Client.Ship.Modules.Mediators;
using LogEvent = SYSALIN.Ship.LogEvents.LogEvent;
using Photon.Realtime;


namespace Gameplay.Chat {
    public partial class TextChat : MonoBehaviour, IInputActionMapRequest
    {
        public static TextChat _instance;
        [SerializeField] public VisualTreeAsset LogPrefab;
        [SerializeField] public UIDocument Doc;
        [SerializeField] public List<Log> _logs;
        [SerializeField] public AutoUnsubscribeCollection _listener;
        [SerializeField] public AutoUnsubscribeCollection _enabledListener;
        [SerializeField] public bool _textingEnabled;
        [SerializeField] public bool _terminalInUse;
        [SerializeField] public TextChatVE _chatUI;
        [SerializeField] public AspectRatioVE _chatAspectDriver;
        [SerializeField] public int _frameOpened;
        [SerializeField] public bool _chatOpened;

        #region Properties
        public static TextChat Instance {
            [MethodImpl(MethodImplOptions.NoInlining)] get => _instance;
            [MethodImpl(MethodImplOptions.NoInlining)] set => _instance = value;
        }
        
        /// <summary>
        /// Should we allow sending messages through this chat.
        /// </summary>
        public bool TextingEnabled => _textingEnabled;

        public InputActionReferences InputActionReferences => Settings.InputSettings?.ActionMaps?.Chat;

        #endregion

        #region Unity Messages

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            Instance = this;
            // Hide runs after the UI and listener exist, since it depends on them.
            _chatUI = new TextChatVE();
            _chatUI.SetDocument(Doc);
            _logs = new List<Log>();
            _chatUI.Setup(LogPrefab, _logs);
            _listener = AutoUnsubscribeCollection.Create(gameObject);
            Hide();
            _chatAspectDriver = new AspectRatioVE();
            _chatAspectDriver.SetDocument(Doc);
            _chatAspectDriver.SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator Start() 
        {
            // wait for resources to load
            while (!ResourceManager.BuildInModuleContent.isDone)
            {
                yield return null;
            }

            // set the callbacks (doesn't really need auto unsubscribe, but it's nice)
            MediatorEventAPI.Instance.HasTransitioned.On(ShipGlobalEvents.OnPlayerTransitioned, OnTransition, _listener);
            MediatorEventAPI.Instance.TerminalModuleState.On(ShipGlobalEvents.TerminalModuleState, TerminalUsage, _listener);
            GameSessionEvents.GameTerminalUsedStatus.On(GameEvents.GameTerminalUsedPresenceStatus, GameTerminalUsage, _listener);
            LogEvent.On(OnLogEventSent, _listener);
            if (VoipService.Instance != null)
            {
                VoipService.Instance.OnMessageReceived += IncomingMessage;
            }
            InputAPI.Binding._Bind(InputActionReferences?.Open, OpenChat, this, new InputConditions(()=> _chatOpened == false));
        }

        /// <summary>
        /// A function used to bulk enable ui stuff.
        /// </summary>
        /// <param name="enable"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableUI(bool enable)
        {
            _textingEnabled = enable;
            _chatUI.SetTextingEnabled(enable);
        }

        /// <summary>
        /// A function used to bulk enable chat input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableChatInput()
        {
            _textingEnabled = true;
            _chatUI.SetTextInput(true);
        }

        /// <summary>
        /// A function used to bulk disable chat input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableChatInput()
        {
            _textingEnabled = false;
            _chatUI.SetTextInput(false);
        }

        /// <summary>
        /// A function used to show when we are using a terminal and to disable chat when we are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void TerminalUsage(TerminalModuleMediator terminal, bool state) 
        {
            // Both terminal callbacks disable typing regardless of state; input is re-enabled only
            // by an explicit open or input seed.
            DisableChatInput();
            _terminalInUse = state;
            _chatUI.SetAlternativeBackground(state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GameTerminalUsage(bool state) {
            DisableChatInput();
            _terminalInUse = state;
            _chatUI.SetAlternativeBackground(state);
        }

        /// <summary>
        /// A function used to subscribe unity events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Subscriptions go into _enabledListener, which OnDisable clears, so re-enabling
            // subscribes again without duplicates; those made in Start stay in _listener.
            InputAPI.Events.OnInputSeedUpdated._On(ChatInput.ChatInputSubscriber.ChatInputRequestModifier, SetInput, _enabledListener);
            InputAPI.Events.OnInputSeedRemoved._On(ChatInput.ChatInputSubscriber.ChatInputRequestModifier, RemoveInput, _enabledListener);
            PlayerPreferencesEvents.PreferencesChanged.On(PlayerPreferences.Events.Notify, OnSettingsChanged, _enabledListener);
        }
        
        /// <summary>
        /// A function used to un-subscribe unity events.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            _enabledListener?.UnsubscribeAll();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSettingsChanged() 
        {
            PlayerPreferences settings = Settings.PlayerPreferences;

            if (settings == null)
            {
                return;
            }

            // The aspect driver runs only when reduced aspect scaling is turned off.
            SetAspectControllerActive(settings.UISettings.ReduceAspectRatioScaling.Value == EUISetting.Disabled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAspectControllerActive(bool state) {
            _chatAspectDriver.SetActive(state);
        }


        /// <summary>
        /// When a log is sent we try to add the newly recieved log.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnLogEventSent(LogEvent obj)
        {
            // Only global-channel log events are shown, with an empty sender.
            if(obj.Metadata.Channel == SYSALIN.Ship.LogEvents.EChannel.Global){
                SendLog(new Log(null, string.Empty, obj.Message));
            }
        }

        /// <summary>
        /// A function used to return an api hook for closing the chat, does not close
        /// the terminal usage. This should be a function used externally.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideChat()
        {
            _chatAspectDriver.SetActive(false);
            _chatOpened = false;
            // Binds Cancel only while the chat is closed, and only if the Cancel action exists.
            InputAPI.Binding._Bind(InputActionReferences.Cancel, CancelInput, this, new InputConditions(()=> !_chatOpened, ()=> InputAPI.Exists(InputActionReferences.Cancel)));
            EnableUI(false);
            DisableChatInput();
        }   

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelInput(InputAction.CallbackContext obj)
        {
            // Cancel removes its own binding, so each bind handles a single press.
            InputAPI.Binding._TryRemove<InputAction.CallbackContext>(InputActionReferences.Cancel, CancelInput);
        }
        
        /// Called when the player presses enter to send a message
        /// This callback is subscribed to the open action in order to open and focus the chat
        /// The callback is subscribed on open, and removed on close
        /// At this point the chat is already open
        /// The chat has not yet been focused for typing
        /// From this point, the callback is subscribed to the enter action, and a new open callback is subscribed (to handle case where the user presses enter from this point)
        /// If the user presses enter, the composed message is sent
        /// The callback for the open action is removed because it is the wrong behaviour at this point
        /// If the chat is no longer focused,  the callback for the enter action is removed, and the open callback is subscribed to to refocus the chat
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnterPressed(InputAction.CallbackContext obj)
        {
            bool keyboardOutputEnabled = !Settings.PlayerPreferences.UISettings.GamepadKeyboardPlaceholders.Value;
            if (UICondition.InputMethod.Checked(EInputRequestResponder.Gamepad) == true && keyboardOutputEnabled == false){
                // Treats the chat as focused when the pointer is not over UI.
                var hasFocus = !EventSystem.current.IsPointerOverGameObject();

                if(hasFocus == true){
                    InputAPI.Binding._TryRemove<InputAction.CallbackContext>(InputActionReferences.Open, OpenChat);
                    GamepadKeyboardController.Instance.DisplayKeyboard(string.Empty, OnGamepadInputSubmitted);
                }
                else {
                    InputAPI.Binding._TryRemove<InputAction.CallbackContext>(InputActionReferences.Enter, EnterPressed);
                    InputAPI.Binding._Bind(InputActionReferences.Open, OpenChat, this, new InputConditions(()=> _chatOpened == false));
                }

                return;
            }
            if (keyboardOutputEnabled == true)
                Input2dTxt.Events.Inputtxt.Invoke(GamepadKeyboardController.GetActiveTextField() == null ? "2dInput" : "None");
            bool focusedSelectable = EventSystem.current.currentSelectedGameObject != null;
            TerminalUIInput input = focusedSelectable ? EventSystem.current.currentSelectedGameObject.GetComponentInParent<TerminalUIInput>() : null;
            bool inputFocused = input != null;
            // With a terminal in use, Enter goes to the focused terminal input unless the chat
            // itself is focused.
            if(inputFocused == true && _chatUI.TerminalIsFocused() == false && _terminalInUse == true)
            {
                input.Interact();
                return;
            }else if(inputFocused == false &&  _chatUI.TerminalIsFocused() == true && _terminalInUse == true) {
                return;
            }

            bool chatFocused = _chatUI.ChatIsFocused();

            if (chatFocused == true)
            {
                SendMsg();
                // Input is cleared by SendMsg when the text is non-empty, so this reflects the
                // field after sending.
                bool didMessageSend = string.IsNullOrEmpty(_chatUI.GetMessage()) == false;
                
                if (didMessageSend)
                {
                    InputAPI.Binding._TryRemove<InputAction.CallbackContext>(InputActionReferences.Open, OpenChat);
                    // We need to wait a frame to prevent the open callback from getting sent again.
                    CoroutineHelper.DoCoroutine(CoroutineHelper.Current, DelayNextFrame());
                    IEnumerator DelayNextFrame()
                    {
                        yield return null;
                        InputAPI.Binding._Bind(InputActionReferences.Open, OpenChat, this);
                    }
                }
            } 
            else
            {
                // Enter with the chat unfocused re-arms the open binding so the next press focuses
                // the chat.
                InputAPI.Binding._Bind(InputActionReferences.Open, OpenChat, this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OpenChat(InputAction.CallbackContext obj)
        {
            int openButtonPressInFrame = Time.frameCount;
            // Ignores a second open in the same frame while already open, and opens nothing when
            // the pointer is over UI.
            if ((_frameOpened != openButtonPressInFrame || _chatOpened == false) && !EventSystem.current.IsPointerOverGameObject())
            {
                _frameOpened = openButtonPressInFrame;
                _chatOpened = true;
                _chatAspectDriver.SetActive(true);
                EnableUI(true);
                // Open is unbound while the chat is open; Enter handling binds it again.
                InputAPI.Binding._TryRemove<InputAction.CallbackContext>(InputActionReferences.Open, OpenChat);
                InputAPI.Binding._Bind(InputActionReferences.Cancel, CancelInput, this, new InputConditions(()=> _chatOpened, ()=> InputAPI.Exists(InputActionReferences.Cancel)));
                _chatUI.TryFocus();
                // Typing is enabled at the end of the frame, so the key that opened the chat is
                // not typed into it.
                DeferredAction.Submit(DeferredFrame.DeferredLateUpdatePhase.QueueToEndOfFrame, EnableChatInput);

                bool gamepadKeyboardOutput = Settings.PlayerPreferences.UISettings.GamepadKeyboardPlaceholders.Value;
                if (UICondition.InputMethod.Checked(EInputRequestResponder.Gamepad) == true && gamepadKeyboardOutput == true){
                    // The gamepad keyboard handles submission here, so Enter is not bound on this
                    // path.
                    GamepadKeyboardController.Instance.DisplayKeyboard("NoInputToPreventLoop", OnGamepadInputSubmitted);
                }
                else {
                    InputAPI.Binding._Bind(InputActionReferences.Enter, EnterPressed, this);
                }

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IncomingMessage(string cloudID, string channelTextMessage) 
        {
            if (UICondition.InputMethod.Checked(EInputRequestResponder.Gamepad) == true)
            {
                // On gamepad the nickname is resolved asynchronously and the log is added only
                // when it arrives.
                Player p = PlayerExtensions.CloudIDToPlayer(cloudID);
                PlayerNameOption.Instance.GetNickName(p, GetNickName);
                void GetNickName(string nickName) 
                {
                    TextChat.SendLog(new Log(p, nickName, channelTextMessage));
                }
                
                return;
            }

            // Other input methods show the raw cloud ID as the sender.
            TextChat.SendLog(new Log(null, cloudID, channelTextMessage));
        }




        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLog(Log log) 
        {
            _logs.Add(log);
            _chatUI.AddLog(log.Sender, log.Message);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendMsg()
        {
            var text = _chatUI.GetMessage();
            SendUserMessage(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnGamepadInputSubmitted(string text)
        {
            SendUserMessage(text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendUserMessage(string text)
        {
            // Input is cleared only for non-empty text; whitespace-only text is cleared but not
            // sent.
            if (!string.IsNullOrEmpty(text))
            {
                _chatUI.ClearTextInput();
            
                string trim = text.Trim();
                if (trim.Length > 0) 
                {
                    var account = PlayerAccountNetworkContent.PlayerAccount;
                    if (account != null) 
                    {
                        CGVoiceAgent.Chat(account.Name, trim);
                    }
                    else 
                    {
                        SuperLogHandler.LogWarning("User account was null");
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetInput()
        {
            EnableChatInput();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveInput()
        {
            DisableChatInput();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            _listener?.UnsubscribeAll();
            if (VoipService.Instance != null)
            {
                VoipService.Instance.OnMessageReceived -= IncomingMessage;
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// A function used to send a log to all chat instances.
        /// This will be called by the photon network.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendLog(Log log)
        {
            // No-op when no chat instance exists.
            Instance?.AddLog(log);
        }
        #endregion
    }

    public partial struct Log {
        [SerializeField] public string Sender;
        [SerializeField] public string Message;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Log(string sender, string message) : this()
        {
            Sender = sender;
            Message = message;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Log(Player player, string sender, string message) 
        { 
            // The player argument is not stored; only sender and message are kept.
            this = new Log(sender, message);
        }
    }
}
