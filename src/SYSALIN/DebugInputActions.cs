/*
 * Connects Unity Input System actions to the debug menu. Two toggle actions raise plain C#
 * callbacks, and five axis actions write into the mouse and movement vectors that the free camera
 * reads each frame. Init wires and enables the toggles but leaves the axis handlers detached.
 * SetDebugInputEnabled attaches or detaches those handlers, and UnsubscribeDebugInputs undoes
 * Init's wiring. Performed callbacks store the axis value and canceled callbacks zero it, so each
 * vector component holds the latest reading until the input is released.
 */
using System;
using IngameDebugConsole;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN {
public class DebugInputActions : SYSALIN.Input.IInputActionMapRequest, SYSALIN.Input.IShowCursorSource {
    /// <summary>
    /// Invoked when the toggle action fires; if left null, the null-conditional call does nothing.
    /// </summary>
    public System.Action onToggleDebugMenu;
    public System.Action onToggleDebugConsole;
    public System.Action<float,float> OnDPadEvent;
    public System.Action OnButtonNorth;
    public System.Action OnButtonSouth;
    public System.Action OnButtonWest;
    public System.Action OnButtonEast;
    public System.Action OnLeftShoulder;
    public System.Action OnRightShoulder;
    public System.Action OnButtonLeftStick;
    public System.Action OnButtonRightStick;
    public System.Action OnButtonSelect;

    /// <summary>
    /// Init subscribes to and enables these two actions, so both must be set before Init runs.
    /// </summary>
    public InputAction _toggleDebugMenuInput;
    public InputAction _toggleDebugMenuConsole;
    /// <summary>
    /// This class subscribes to the axis actions but does not enable them itself.
    /// </summary>
    public InputAction _mouseX;
    public InputAction _mouseY;
    public InputAction _vertical;
    public InputAction _horizontal;
    public InputAction _roll;
    public InputAction _crouch;
    public InputAction _jump;

    public InputAction _dpadHorizontal;
    public InputAction _dpadVertical;
    public InputAction _buttonNorth;
    public InputAction _buttonSouth;
    public InputAction _buttonWest;
    public InputAction _buttonEast;
    public InputAction _leftShoulder;
    public InputAction _rightShoulder;
    public InputAction _leftStickButton;
    public InputAction _rightStickButton;
    public InputAction _selectButton;
    public InputAction _triggers;
    

    /// <summary>
    /// Keeps its value across frames: each component changes only when its action performs or
    /// cancels.
    /// </summary>
    public Vector3 _mouseMovement;
    public Vector3 _movement;

    public Vector3 MouseMovement{ get { return _mouseMovement; } }

    public Vector3 Movement { get { return _movement; } }

    public void Init(DebugMenu debugMenu)
    {
        this._toggleDebugMenuInput.performed += ToggleDebugMenu;
        this._toggleDebugMenuConsole.performed += ToggleDebugConsole;
        this._toggleDebugMenuInput.Enable();
        this._toggleDebugMenuConsole.Enable();
    	// Starts with the axis handlers detached, so camera input stays at zero until
    	// SetDebugInputEnabled(true) is called.
    	this.SetDebugInputEnabled(false);
    }

    public void SetDebugInputEnabled(bool enabled)
	{
		if(enabled)
		{
			// Each true call adds one more subscription per handler, and each false call removes
			// one, so calls should be paired to leave none behind.
			_mouseX.performed += OnPerformedMouseX;
			_mouseX.canceled += OnCanceledMouseX;

			_mouseY.performed += OnPerformedMouseY;
			_mouseY.canceled += OnCanceledMouseY;

			_vertical.performed += OnPerformedVertical;
			_vertical.canceled += OnCanceledVertical;

			_horizontal.performed += OnPerformedHorizontal;
			_horizontal.canceled += OnCanceledHorizontal;

			_roll.performed += OnPerformedRoll;
			_roll.canceled += OnCanceledRoll;
		}
		else
		{
			_mouseX.performed -= OnPerformedMouseX;
			_mouseX.canceled -= OnCanceledMouseX;

			_mouseY.performed -= OnPerformedMouseY;
			_mouseY.canceled -= OnCanceledMouseY;

			_vertical.performed -= OnPerformedVertical;
			_vertical.canceled -= OnCanceledVertical;

			_horizontal.performed -= OnPerformedHorizontal;
			_horizontal.canceled -= OnCanceledHorizontal;

			_roll.performed -= OnPerformedRoll;
			_roll.canceled -= OnCanceledRoll;
		}
	}

    public void Update()
    {
    }

    public void UnsubscribeDebugInputs()
    {
        this._toggleDebugMenuInput.performed -= ToggleDebugMenu;
        this._toggleDebugMenuConsole.performed -= ToggleDebugConsole;
        // Also detaches the axis handlers; the two toggle actions stay enabled but no longer call
        // back here.
        this.SetDebugInputEnabled(false);
    }

    public void ToggleDebugMenu(InputAction.CallbackContext cxt)
    {
        this.onToggleDebugMenu?.Invoke();
    }

    public void ToggleDebugConsole(InputAction.CallbackContext cxt)
    {
        this.onToggleDebugConsole?.Invoke();
    }

    public void ShowMouse()
    {
		Cursor.lockState = CursorLockMode.None;
		Cursor.visible = true;
    }

    public void HideMouse()
    {
		// Confined keeps the cursor inside the game window instead of locking it to the centre,
		// and hides it.
		Cursor.lockState = CursorLockMode.Confined;
		Cursor.visible = false;
    }

    public void OnPerformedMouseX(InputAction.CallbackContext e)
	{
		_mouseMovement.x = e.ReadValue<float>();
	}
    public void OnCanceledMouseX(InputAction.CallbackContext e)
	{
		// Zeroing on cancel stops the camera from drifting on after the input is released.
		_mouseMovement.x = 0;
	}
    public void OnPerformedMouseY(InputAction.CallbackContext e)
	{
		_mouseMovement.y = e.ReadValue<float>();
	}
    public void OnCanceledMouseY(InputAction.CallbackContext e)
	{
		_mouseMovement.y = 0;
	}
    public void OnPerformedVertical(InputAction.CallbackContext e)
	{
		// Vertical drives z, horizontal drives x and roll drives y; DebugCamera remaps these axes
		// when it translates.
		_movement.z = e.ReadValue<float>();
	}
    public void OnCanceledVertical(InputAction.CallbackContext e)
	{
		_movement.z = 0;
	}
    public void OnPerformedHorizontal(InputAction.CallbackContext e)
	{
		_movement.x = e.ReadValue<float>();
	}
    public void OnCanceledHorizontal(InputAction.CallbackContext e)
	{
		_movement.x = 0;
	}
    public void OnPerformedRoll(InputAction.CallbackContext e)
	{
		_movement.y = e.ReadValue<float>();
	}
    public void OnCanceledRoll(InputAction.CallbackContext e)
	{
		_movement.y = 0;
	}
}
}
