/*
 * Player input component built on Opsive's PlayerInput, reading actions from a Unity Input System
 * asset. Awake keeps a single instance, and a broker message destroys the player objects of other
 * inputs. OnEnable applies saved keybind overrides and limits the action maps to the devices of
 * the active map. LateUpdate disables the component while the event system's input module uses the
 * same PlayerInput, and it handles the cursor and the escape menu. The overrides route gamepad
 * fire and holding input to the right trigger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.InputSystem.XR;
using UnityEngine.UI;
using Opsive.Shared.Utility;
using Opsive.Shared.Game;
using Opsive.Shared.Input;
using Opsive.UltimateCharacterController.Utility;
using SYSALIN.Network;
using EventHandler = Opsive.Shared.Events.EventHandler;

/// <summary>
/// Handles the character input using the new input axis. If other input axis are used then this class can be copied then modified to fit the needs.
/// </summary>
public partial class PlayerInputSystem : Opsive.Shared.Input.PlayerInput
{
    [UnityEngine.Tooltip("Should the cursor be disabled?")]
    [SerializeField] protected bool m_DisableCursor;
    public bool DisableCursor { get { return m_DisableCursor; } set { m_DisableCursor = value; } }
    [UnityEngine.Tooltip("Should the cursor be enabled when the escape key is pressed?")]
    [SerializeField] protected bool m_EnableCursorWithEscape;
    public bool EnableCursorWithEscape { get { return m_EnableCursorWithEscape; } set { m_EnableCursorWithEscape = value; } }
    [UnityEngine.Tooltip("If the cursor is enabled with escape should the look vector be prevented from updating?")]
    [SerializeField] protected bool m_PreventLookVectorChanges;
    public bool PreventLookMovementWithEscape { get { return m_PreventLookVectorChanges; } set { m_PreventLookVectorChanges = value; } }

    [SerializeField] protected InputActionAsset m_characterInput;
    protected UnityEngine.InputSystem.PlayerInput m_PlayerInput;
    protected Dictionary<InputActionMap, Dictionary<string, InputAction>> m_InputActionByName;

    public override bool CanCheckForController => ControllerTypeController.CanScanForController(this.gameObject);
    /// <summary>
    /// Key into ControlsManager2's ID lookup for the map whose devices UpdateInputActions copies.
    /// </summary>
    private Guid _activeInputMapID;
    private AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

    /// <summary>
    /// Initialize the default values.
    /// </summary>
    public override void Awake()
    {
        // If another instance exists and is inactive, it is destroyed in favour of this one. If it
        // is active, it wins and this object is destroyed. Either way this instance skips the
        // subscription below.
        if (Instance != null && Instance != this)
        {
            if (Instance.gameObject.activeSelf == false)
            {
                Destroy(Instance.gameObject);
            }
            else
            {
                Destroy(this.gameObject);
            }
            return;
        }
        
        // When another input announces a new player, that player's object is destroyed. The
        // subscription is kept so OnDestroy can disconnect it.
        _listeners.AddListener(MessageBroker.Instance.Subscibe("new-player-input", (player, input) => {
            if (input == this) return;
            Destroy(player.gameObject);
        }));
    }
    private void OnDestroy()
    {
        _listeners.DisconnectListeners();
    }
    public void UpdateInputActions()
    {
        if (_activeInputMapID != null && ControlsManager2.Instance.idLookup.dic.ContainsKey(_activeInputMapID))
        {
            // Each action map in the asset is limited to the devices of the map registered under
            // the active ID. An unknown ID leaves the devices as they are.
            foreach (var item in m_characterInput.actionMaps)
            {
                if (ControlsManager2.Instance.idLookup.TryGet(_activeInputMapID, out var activeMap))
                {
                    item.devices = activeMap.devices;
                }
            }
        }
    }
    public override void OnRespawn()
    {
        base.OnRespawn();

        // Unsubscribe  Opsive input. Use our custom events.
        EventHandler.UnregisterCallback<string, bool>("OnInputSwitchDevice", OnSwitchDevice); 
        EventHandler.UnregisterCallback<Dropdown, bool>("OnInventoryChangeActiveSlot", OnChangeActiveSlot);
        EventHandler.UnregisterCallback<int, bool>("OnInventoryChangeActiveItemSet", OnChangeActiveItemSet);
    }

    public void OnEnable()
    {
        // Keybinds load only once a Receiver instance with a player exists.
        if (Receiver.Instance && Receiver.Instance.player) LoadCustomKeybinds();
        UpdateInputActions();
        // Same unregistering as OnRespawn, so Opsive's device-switch, slot and item-set handlers
        // stay off after every enable.
        EventHandler.UnregisterCallback<string, bool>("OnInputSwitchDevice", OnSwitchDevice);
        EventHandler.UnregisterCallback<Dropdown, bool>("OnInventoryChangeActiveSlot", OnChangeActiveSlot);
        EventHandler.UnregisterCallback<int, bool>("OnInventoryChangeActiveItemSet", OnChangeActiveItemSet);
    }

    /// <summary>
    /// Reads CustomKeyBinds.txt from the save folder as a JSON list. A missing file or a JSON null
    /// leaves the bindings unchanged, while malformed JSON makes DeserializeObject throw.
    /// ApplyBindingOverride with only a new path applies it to every binding of the action.
    /// </summary>
    public void LoadCustomKeybinds()
    {
        string savePath = LocalSaveHelper.PATH + "/" + LocalSaveHelper.CUSTOM_KEYBINDS + ".txt";
        if (File.Exists(savePath) == false) return;

        List<CustomKeyBind> customKeyBinds = JsonConvert.DeserializeObject<List<CustomKeyBind>>(File.ReadAllText(savePath));
        if (customKeyBinds == null) return;

        foreach(CustomKeyBind keybind in customKeyBinds)
        {
            // Saved action names that no longer exist in the asset are skipped.
            InputAction action = m_characterInput.FindAction(keybind.Action);
            if (action == null) continue;
            action.ApplyBindingOverride(keybind.Path);
        }
    }

    /// <summary>
    /// Update the input each update.
    /// </summary>
    public void LateUpdate()
    {
        // The component stays enabled unless the current input module reads from this same
        // PlayerInput, and it stays enabled when there is no event system or module. Once
        // disabled, Unity stops calling LateUpdate until something enables it again.
        enabled = !UnityEngine.EventSystems.EventSystem.current || !UnityEngine.EventSystems.EventSystem.current.currentInputModule || !ReferenceEquals(UnityEngine.EventSystems.EventSystem.current.currentInputModule.input, m_PlayerInput);

        // While the cursor is shown through escape, a left click hides it and lets the look vector
        // change again. Escape pressed while the pointer is not over UI shows it again.
        if (EnableCursorWithEscape) {
            var mouse = Opsive.Shared.Input.InputSystem.GetDevice<Mouse>();
            if (mouse != null && mouse.leftButton.isPressed) {
                Opsive.Shared.Input.InputSystem.SetCursorVisible(false);
                if (PreventLookMovementWithEscape) Opsive.Shared.Input.InputSystem.PreventLookVectorChanges(false);
                EnableCursorWithEscape = false;
            }

            var keyboard = UnityEngine.InputSystem.InputSystem.GetDevice<Keyboard>();
            if (!(UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) && keyboard != null && keyboard.escapeKey.wasPressedThisFrame)
            {
                // Show and unlock the cursor if escape key is pressed and it was not set to be visible.
                Opsive.Shared.Input.InputSystem.SetCursorVisible(true);
                if (PreventLookMovementWithEscape) Opsive.Shared.Input.InputSystem.PreventLookVectorChanges(true);
                EnableCursorWithEscape = true;
            }
        }
        else {
            // Outside escape mode, a left click hides the cursor only when look changes are not
            // being prevented.
            if (!PreventLookMovementWithEscape) {
                var mouse = Opsive.Shared.Input.InputSystem.GetDevice<Mouse>();
                if (mouse != null && mouse.leftButton.isPressed) {
                    Opsive.Shared.Input.InputSystem.SetCursorVisible(false);
                    if (PreventLookMovementWithEscape) Opsive.Shared.Input.InputSystem.PreventLookVectorChanges(false);
                }
            }

            var keyboard = UnityEngine.InputSystem.InputSystem.GetDevice<Keyboard>();
            if (!(UnityEngine.EventSystems.EventSystem.current != null && UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject()) && keyboard != null && keyboard.escapeKey.wasPressedThisFrame)
            {
                // Show and unlock the cursor if escape key is pressed and it was not set to be visible.
                if (Cursor.visible == false)
                {
                    Opsive.Shared.Input.InputSystem.SetCursorVisible(true);
                    if (PreventLookMovementWithEscape) Opsive.Shared.Input.InputSystem.PreventLookVectorChanges(true);
                    EnableCursorWithEscape = true;
                }
                else if(CanOpenMenu)
                {
                    EventHandler.ExecuteEvent("OnMenu");
                }
            }
        }
    }

    /// <summary>
    /// On non-keyboard/mouse input, any button name containing "Fire" reads the gamepad's right
    /// trigger directly. With no gamepad it falls through to the base lookup.
    /// </summary>
    public override bool GetButtonInternal(string name)
    {
        if (Opsive.Shared.Input.InputSystem.IsKeyboardMouse() == false)
        {
            if (name.Contains("Fire"))
            {
                var pad = UnityEngine.InputSystem.InputSystem.GetDevice<Gamepad>();
                if (pad != null) return pad.rightTrigger.isPressed;
            }
        }
        return base.GetButtonInternal(name);
    }

    public override bool GetButtonDownInternal(string name)
    {
        return base.GetButtonDownInternal(name);
    }

    public override bool GetButtonUpInternal(string name)
    {
        return base.GetButtonUpInternal(name);
    }

    /// <summary>
    /// Gamepad holding axes become binary: 1 only when the right trigger reads about 1, otherwise
    /// 0. A half-pressed trigger at 0.5 reports 0. With no gamepad the result is 0, not the base
    /// value.
    /// </summary>
    public override float GetAxisInternal(string name)
    {
        if (Opsive.Shared.Input.InputSystem.IsKeyboardMouse() == false)
        {
            if (name.Contains("Holding"))
            {
                var pad = UnityEngine.InputSystem.InputSystem.GetDevice<Gamepad>();
                if (pad == null) return 0;
                float value = pad.rightTrigger.ReadValue();
                if (value.Approx(1))
                {
                    return 1.0f;
                }
                return 0;
            }
        }
        return base.GetAxisInternal(name);
    }

    public override float GetAxisRawInternal(string name)
    {
        return base.GetAxisRawInternal(name);
    }

    public override Vector2 GetMousePosition()
    {
        return base.GetMousePosition();
    }

    /// <summary>
    /// Enable or disable the gameplay input.
    /// </summary>
    /// <param name="enable">True to enable input.</param>
    public override void EnableGameplayInput(bool enable)
    {
        //Do not enable gameplay input if it is alerady enabled.
        if (enable == GameplayInputEnabled)
        {
            return;
        }

        //Only Opsive characters allow input to affect the movement.
        EnablePlayerInput(enable);
    }

    /// <summary>
    /// Losing focus turns gameplay input off and regaining focus turns it on, both before the base
    /// handler runs. EnableGameplayInput ignores a call that matches the current state.
    /// </summary>
    public override void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus == false)
        {
            EnableGameplayInput(false);
        }
        else if (hasFocus)
        {
            EnableGameplayInput(true);
        }
        base.OnApplicationFocus(hasFocus);
    }

    /// <summary>
    /// Throws when the asset has no action with that name, unlike the lookup in LoadCustomKeybinds,
    /// which returns null.
    /// </summary>
    public InputAction GetActionByName(string name)
    {
       return m_characterInput.FindAction(name, throwIfNotFound: true);
    }
    public void Reset()
    {
        Transform tooltipsGroup = gameObject.transform.Find("Tooltips");
    }

}
