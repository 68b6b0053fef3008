/*
 * Extends a clicker so that, while a click is held, the player ship's Interact action reaching
 * performed ends the click and raises HoldCompleted. The performed handler is attached in
 * StartClick and removed in EndClick.
 */
using System;
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;
using UnityEngine.InputSystem;

public partial class HoldClickerInteractable : ClickerInteractable
{
    public RepeatEventScheduler.RepeatEventHandle clickEndHandle;

    public event Action HoldCompleted;

    public InputActionReference RequiredHoldInteraction => GameInput.Instance.PlayerShipInput.Interact;

    public override void StartClick()
    {
        base.StartClick();

        RequiredHoldInteraction.action.performed += OnHoldCompleted;
    }

    public override void EndClick()
    {
        base.EndClick();
        RequiredHoldInteraction.action.performed -= OnHoldCompleted;
    }

    public void OnHoldCompleted(InputAction.CallbackContext obj)
    {
        EndClick();
        HoldCompleted?.Invoke();
    }

}
