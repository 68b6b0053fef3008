using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using JetBrains.Annotations;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Users;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Input
{
    /// <summary>
    /// Creates and owns the input helpers: action map requests, cursor, gamepad detection, config
    /// table and key bindings.
    /// </summary>
    public class InputService : ServiceBase<InputService>
    {
        //These are all strings for current Input Maps showing as input action maps on the Character Input Actions Asset.
        public const string INPUTMAP_GAMEPLAY = "Gameplay";
        /// <summary>
        /// Each name must match an action map name in the CharacterInput asset exactly, or map
        /// lookups by name find nothing.
        /// </summary>
        public const string INPUTMAP_TURRET = "Turret";
        public const string INPUTMAP_SHIP = "Ship";
        public const string INPUTMAP_MISC = "Miscellaneous";
        public const string INPUTMAP_UI = "UI";
        public const string INPUTMAP_DEBUG = "Debug";
        public const string INPUTMAP_CONTROLLER = "Controller";

        public const string ICON_COLLECTION_KEYBOARD_ID = "KeyboardMouse"; 

        //Path for the input action asset tat should contain all input maps in the game. 
        public const string INPUT_ACTION_ASSET_PATH = "Prefabs/Player/Input/CharacterInput";

        public InputActionMapRequests _inputActionMapRequests;
        public CursorVisibilityControl _cursorVisibilityControl;

        public bool _initialized;

        public GamepadUsageDetection _gamepadUsageDetection;

        /// <summary>
        /// The asset holding the game's action maps: the one the loaded references belong to.
        /// </summary>
        public static InputActionAsset InputActionAsset =>
            _instance != null && _instance._inputActionReferences != null ? _instance._inputActionReferences.actionMap.asset : null;

        public MouseCursor _mouseCursor;

        public InputActionReferences _inputActionReferences;
        public RepeatEventScheduler.RepeatEventHandle _repeatEventHandle;
        public InputDeviceIconCollections _inputDeviceIconCollections;
        public InputActionsGameConfigTable _inputActionsGameConfigTable;
        public InputKeyBinding _inputKeyBinding;

        public InputActionReferences InputActionReferences => _inputActionReferences;

        public CursorVisibilityControl CursorVisibilityControl => _cursorVisibilityControl;

        public InputDeviceIconCollections InputDeviceIconCollections => _inputDeviceIconCollections;

        public InputActionsGameConfigTable InputActionsGameConfigTable => _inputActionsGameConfigTable;

        public Texture2D mouseCursorTexture;
        public Texture2D emptyCursorTexture;

        public bool UsingGamepad => _gamepadUsageDetection != null && _gamepadUsageDetection.UsingGamepad;

        public bool UsingGamepadImmediateCheck
        {
            get
            {
                _gamepadUsageDetection?.UpdateLastDeviceUsage();
                return UsingGamepad;
            }
        }

        /// <summary>
        /// Runs only once; a second call logs a warning and leaves the existing helpers unchanged.
        /// </summary>
        public override IEnumerator Initialize()
        {
            if (_initialized)
            {
                Debug.LogWarning($"{nameof(InputService)} has already intialized");
                yield break;
            }

            // Set before the helpers are created, so a repeated call during setup is still
            // refused.
            _initialized = true;

            _inputActionMapRequests = new InputActionMapRequests();

            _cursorVisibilityControl = new CursorVisibilityControl();

            _gamepadUsageDetection = new GamepadUsageDetection();

            _mouseCursor = new MouseCursor();

            // Resources.Load returns null if no InputActionReferences exists at this path inside a
            // Resources folder; no check follows.
            _inputActionReferences = Resources.Load<InputActionReferences>(INPUT_ACTION_ASSET_PATH);
            if (_inputActionReferences != null)
                GameInput.Instance.PlayerShipInput.Interact = _inputActionReferences.HoldAction;

            _repeatEventHandle = new RepeatEventScheduler.RepeatEventHandle();

            _inputDeviceIconCollections = new InputDeviceIconCollections();

            // Holds the asset the loaded references belong to; its list starts empty.
            _inputActionsGameConfigTable = ScriptableObject.CreateInstance<InputActionsGameConfigTable>();
            _inputActionsGameConfigTable.inputActionAsset = InputActionAsset;

            _inputKeyBinding = new InputKeyBinding();
            _inputKeyBinding.Initialize();
        }

        /// <summary>
        /// Tick the input to update input action map requests, gamepad detection, mouse cursor, and input action game config for the use of gametime.
        /// </summary>
        /// <param name="dt"></param>
        public override void Tick(float dt)
        {
            if (!_initialized)
            {
                return;
            }

            _gamepadUsageDetection.Tick();
            // The virtual mouse only stands in for the pointer while a gamepad is in use.
            if (UsingGamepad)
            {
                _mouseCursor.Update();
            }
        }

        /// <summary>
        /// Shut the input down.
        /// </summary>
        public override void Shutdown()
        {
            _inputActionMapRequests?.Shutdown();
            _inputKeyBinding?.Dispose();
            _initialized = false;
        }

        /// <summary>
        /// Start the input and pass information to the cursor visibility control to show a mouse cursor in main menu states.
        /// </summary>
        /// <returns></returns>
        public IEnumerator Start()
        {
            //do things here that need references by other services
            // for instance, you may need to set inital input map/input state

            yield return null;
        }
        /// <summary>
        /// Called back to tick, always ticks the local InputService class.
        /// </summary>
        public void Tick()
        {
            // Uses Time.deltaTime, so it must run from a frame update to give a meaningful step.
            Tick(Time.deltaTime);
        }
        
        /// <summary>
        /// Returns a list of keybind maps from the Input Key Bind class.
        /// </summary>
        public List<KeyBindMap> GetKeyBindList => _inputKeyBinding.KeyBindList;

        /// <summary>
        /// Search Input Action Asset for device ID.
        /// </summary>
        public string GetCurrentGamepadDeviceID => _gamepadUsageDetection != null ? _gamepadUsageDetection.GamepadDeviceID : "";

        public void ResetAllKeyBinds()
        {
            _inputKeyBinding.ResetToDefaults();
        }

        public void RequestRebind(KeyBind keyBind, Action onCompletion, Action onCancelled)
        {
            _inputKeyBinding.PerformRebind(keyBind, onCompletion, onCancelled);
        }

        public InputAction FindActionKey(string key)
        {
            return _inputKeyBinding.FindActionKey(key);
        }

        public bool TryFindInputBinding(Guid guid, out InputBinding inputBinding)
        {
            return _inputKeyBinding.TryFindInputBinding(guid, out inputBinding);
        }

        public bool IsReady()
        {
            return _initialized && _inputActionReferences != null;
        }

        /// <summary>
        /// Set while a menu screen holds accept or a navigation direction, so one press does not
        /// also reach what opens once the menu closes.
        /// </summary>
        public static bool MenuScreenInputBuffered;

        /// <summary>
        /// Stands for an action the loaded references lack: it never fires.
        /// </summary>
        private static readonly InputAction s_unboundAction = new InputAction("Unbound");

        /// <summary>
        /// The menus' accept: the fire action, which is also the UI action.
        /// </summary>
        public static InputAction UIAccept => ReferencedAction(_instance?._inputActionReferences?.Fire);

        public static InputAction UINavigationHorizontal => ReferencedAction(_instance?._inputActionReferences?.Horizontal);

        public static InputAction UINavigationVertical => ReferencedAction(_instance?._inputActionReferences?.Vertical);

        private static InputAction ReferencedAction(InputActionReference reference)
        {
            return reference != null && reference.action != null ? reference.action : s_unboundAction;
        }

        /// <summary>
        /// The source asks for the UI action maps (game input off) until it is removed.
        /// </summary>
        public static void AddInputActionMapRequest(IInputActionMapRequest source)
        {
            InputActionMapRequests.EnsureCreated();
            InputActionMapRequests.AddOrChangeRequest(source, InputStateRequestType.UI);
        }

        public static void RemoveInputActionMapRequest(IInputActionMapRequest source)
        {
            InputActionMapRequests.RemoveRequest(source);
        }

        public static void AddShowCursorSource(IShowCursorSource source)
        {
            Instance.CursorVisibilityControl?.ShowCursor(source, true);
        }

        public static void RemoveShowCursorSource(IShowCursorSource source)
        {
            Instance.CursorVisibilityControl?.ShowCursor(source, false);
        }
    }
}
