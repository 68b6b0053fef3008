using System;
using SYSALIN.Network;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The part of a character that uses the item or seat it is given: it tells its listeners when it
/// is disabled or destroyed, and hands on the input routed to it while it uses something.
/// </summary>
public class ItemUser : MonoBehaviour
{
    public readonly Channel OnDestroyed = new Channel();
    public readonly Channel OnDisabled = new Channel();

    /// <summary>
    /// Raised with each input routed to this user. A press of the in-space controls' thruster
    /// booster action also goes out on the view bus, where the ship's booster controller hears it.
    /// </summary>
    public event Action<InputAction.CallbackContext> InputReceived;

    /// <summary>
    /// The user on the character object, added there the first time it is asked for.
    /// </summary>
    public static ItemUser Obtain(GameObject character)
    {
        if (character == null)
        {
            return null;
        }
        var user = character.GetComponent<ItemUser>();
        return user != null ? user : character.AddComponent<ItemUser>();
    }

    public void OnInput(InputAction.CallbackContext context)
    {
        InputReceived?.Invoke(context);
        var booster = InputActionReferenceCache.GetReference<InSpaceControlsInputActionMap>().ActivateThrusterBooster;
        if (context.performed && booster != null && context.action != null && context.action == booster.action)
        {
            SYSALIN.Client.ViewEventBus.Instance?.OnThrusterBoostActivatePressed.Publish();
        }
    }

    public void OnDisable()
    {
        OnDisabled.Publish();
    }

    public void OnDestroy()
    {
        OnDestroyed.Publish();
    }
}
