/*
 * Lets the player look out through a periscope while the LookOutsideShip control is held. Starting
 * enables that action, makes the periscope controllable and subscribes stop handlers. Update stops
 * the ability once the control is released and otherwise turns the camera controller itself.
 * Non-keyboard devices turn by the camera controller's rotation delta with a pitch guard, while
 * keyboard and mouse pitch from Mouse Y inside fixed angle windows. Stopping undoes each start
 * step before the base stop.
 */
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;
using UnityEngine.InputSystem;

using SYSALIN.Game.Player;
using SYSALIN.Input;
using SYSALIN.Network;

public class LookOutsideShip : Ability, IInputActionMapRequest, IRequiresActivationSource
{
    public Periscope periscope;
    public LocalPlayer _localPlayer;
    public AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();
    public override bool IsConcurrent => false;
    public override bool SyncAbilityState => true;
    public InputActionReferences InputActionReferences => _localPlayer.inputActionReferences;

    public UnityEngine.Vector2 controllerViewDelta;
    public bool inputSubscribed = false;

    public IAbilityActivator AbilityActivator { get; set; }

    public override void Awake()
    {
        base.Awake();

        _localPlayer = LocalPlayer.INSTANCE;
    }
    public override void OnDestroy()
    {
        base.OnDestroy();
        _listeners.Dispose();
    }

    public override void Update()
    {
        base.Update();
        //Hold R2 to Look Outside Ship, Release to exit Look Outside Ship
        if (_localPlayer.inputActionReferences.UI.LookOutsideShip.IsPressed() == false)
        {
            // Execution continues after StopAbility, so the rotation code below still runs once in
            // the frame the control is released.
            StopAbility();
        }

        //Manually look outside ship, since using mouse unlocks cursor from screen
        if (CGInput.ActiveDevice.ToString() != "Keyboard")
        {
            // Joystick input controls looking - try not to exceed bounds beyond 60f vertical
            controllerViewDelta = _localPlayer.cameraController.RotationDelta * Time.deltaTime * 200;
            // The delta is scaled by deltaTime and 200, and its x turns the view around the local
            // Y axis with no limit.
            Vector3 temp = new Vector3(0, controllerViewDelta.x, 0);
            _localPlayer.cameraController.transform.Rotate(temp, Space.Self);

            // Pitch is applied only when it moves euler x toward euler y: with x above y by less
            // than 180, only a negative delta is taken, and with x below y only a positive one.
            // With x=20, y=5, a delta.y of −1 rotates and +1 is dropped.
            if (_localPlayer.cameraController.transform.eulerAngles.x > _localPlayer.cameraController.transform.eulerAngles.y
               && (_localPlayer.cameraController.transform.eulerAngles.x - _localPlayer.cameraController.transform.eulerAngles.y) < 180
               && controllerViewDelta.y < 0)
            {
                temp = new Vector3(controllerViewDelta.y, 0, 0);
                _localPlayer.cameraController.transform.Rotate(temp, Space.Self);
            }
            else if (_localPlayer.cameraController.transform.eulerAngles.x < _localPlayer.cameraController.transform.eulerAngles.y
                     && (_localPlayer.cameraController.transform.eulerAngles.y - _localPlayer.cameraController.transform.eulerAngles.x) < 180
                     && controllerViewDelta.y > 0)
            {
                temp = new Vector3(controllerViewDelta.y, 0, 0);
                _localPlayer.cameraController.transform.Rotate(temp, Space.Self);
            }
        }
        else
        {
            if (_localPlayer.inputActionReferences.Movement.CameraVertical.IsPressed()
                || _localPlayer.inputActionReferences.Movement.CameraHorizontal.IsPressed())
            {
                // Camera keys pressed here log a warning and skip mouse pitch for that frame.
                Debug.LogWarning("Detected Camera Input outside Shipmust not fail!");
            }
            // Mouse input controls looking - do not allow vertical looking past 60f
            else if (Input.GetAxis("Mouse Y") < 0 && _localPlayer.cameraController.transform.eulerAngles.x < 30f)
            {
                // Mouse pitch uses the legacy Input axis. A negative Mouse Y applies only while
                // euler x is below 30, and a positive one only while it is above 315, with x read
                // in Unity's 0–360 range.
                Vector3 temp = new Vector3(Input.GetAxis("Mouse Y"), 0, 0);
                _localPlayer.cameraController.transform.Rotate(temp, Space.Self);
            }
            else if (Input.GetAxis("Mouse Y") > 0 && _localPlayer.cameraController.transform.eulerAngles.x > 315f)
            {
                Vector3 temp = new Vector3(Input.GetAxis("Mouse Y"), 0, 0);
                _localPlayer.cameraController.transform.Rotate(temp, Space.Self);

            }
        }
    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        EnableInput();
        // The action is enabled here and disabled in AbilityStopped; Update's IsPressed check
        // relies on it.
        _localPlayer.inputActionReferences.UI.LookOutsideShip.Enable();
        // Both performed and canceled stop the ability, so either a new press or a release ends
        // it.
        _localPlayer.inputActionReferences.UI.LookOutsideShip.performed += RequestStopAbilityController;
        _localPlayer.inputActionReferences.UI.LookOutsideShip.canceled += RequestStopAbilityController;

        // These handlers have no body; AbilityStopped removes them with the same
        // performed/canceled pairing.
        _localPlayer.inputActionReferences.UI.LookOutsideShip.performed += CameraRotateVertical;
        _localPlayer.inputActionReferences.UI.LookOutsideShip.canceled += CameraRotateHorizontal;

        // periscope must be assigned before the ability starts; AbilityStopped sets this back to
        // false.
        periscope.isControllable = true;

    }
    public override void AbilityStopped(bool force)
    {
        DisableInput();
        _localPlayer.inputActionReferences.UI.LookOutsideShip.Disable();
        _localPlayer.inputActionReferences.UI.LookOutsideShip.performed -= RequestStopAbilityController;
        _localPlayer.inputActionReferences.UI.LookOutsideShip.canceled -= RequestStopAbilityController;

        _localPlayer.inputActionReferences.UI.LookOutsideShip.performed -= CameraRotateVertical;
        _localPlayer.inputActionReferences.UI.LookOutsideShip.canceled -= CameraRotateHorizontal;

        periscope.isControllable = false;

        // The base stop runs only after input and periscope cleanup.
        base.AbilityStopped(force);
    }
    public override bool CanStartAbility()
    {
        return base.CanStartAbility();
    }
    public override bool CanStopAbility(bool force)
    {
        return base.CanStopAbility(force);
    }
    public void EnableInput()
    {
    }

    public void DisableInput()
    {

    }

    public void RequestStopAbility(InputAction.CallbackContext a)
    {
        Debug.Log("Stop Ability");
        StopAbility();
    }

    public void RequestStopAbilityController(InputAction.CallbackContext a)
    {
        Debug.Log("Stop Ability");
        StopAbility();
    }

    public void CameraRotateVertical(InputAction.CallbackContext obj)
    {
    }

    public void CameraRotateHorizontal(InputAction.CallbackContext obj)
    {
    }
}
