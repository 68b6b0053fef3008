/*
 * Lets a player steer the ship's external camera through a clicker: drag deltas from the
 * interactable rotate the camera, and starting an interaction starts the camera's own interaction.
 * As an ability activator it names SmallShipInteractAbility and the InteractAbility character
 * state. Handlers are added in Awake and removed in OnDestroy.
 */
using System;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Ship.Modules;
using Gameplay.Helm;
using UnityEngine;
using UnityEngine.Serialization;


public partial class Periscope : MonoBehaviour,IAbilityActivator
{
    public ShipExternalCamera ExternalCamera;
    public ClickerInteractable Interactable;
    
    public Type[] ActivatedAbilityTypes => new Type[] { typeof(SmallShipInteractAbility) };
    public string[] ActivatedCharacterStates => new string[] { "InteractAbility" };

    public void Awake()
    {
        Interactable.onInteract += RotateExternalCamera;
        Interactable.onStartInteract += StartInteract;
    }

    public void OnDestroy()
    {
        Interactable.onInteract -= RotateExternalCamera;
        Interactable.onStartInteract -= StartInteract;
    }
    public void RotateExternalCamera(Vector2 delta)
    {
        ExternalCamera.RotateCamera(delta);
        
    }
    public void StartInteract()
    {
        ExternalCamera.StartInteract();
    }
}
