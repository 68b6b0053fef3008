/*
 * A HUD element that tracks the local player's current class ability. Most of its handlers have
 * empty bodies. The work in this file is unhooking from that ability's usable-status and used
 * events on destroy, which also clears the reference and hides the container.
 */
using SYSALIN.Client.Player.Interactions;
using UI.Token;
using UnityEngine;
using UnityEngine.UIElements;


public class ClassAbilityDisplay : HUDElement
{
    public ClassAbility currentClassAbility = null;

    public VisualElement classAbilityVE;
    public PerkBuffItemVE perkVe;
    public bool interactingWithTerminal = false;
    public bool abilityEnabled = false;
    public bool started = false;

    public void Awake()
    {
    }

    public void Start()
    {
        started = true;
    }

    public void OnDestroy()
    {
        UnsubscribeFromCurrentAbilityStatusChanges();
    }

    public void OnLocalPlayerEnabledClassAbility(ClassAbility classAbility, bool enabled)
    {
    }

    public void UnsubscribeFromCurrentAbilityStatusChanges()
    {
        if (currentClassAbility == null)
            return;

        // Returns early when no ability is held, so a second call does nothing. The handlers are
        // removed before the field is cleared, since after that there is no ability left to remove
        // them from.
        currentClassAbility.UsableStatusChanged -= OnLocalPlayerClassAbilityUsableChanged;
        currentClassAbility.Used -= OnLocalPlayerUsedClassAbility;

        currentClassAbility = null;
        container.Visible(false);
    }


    public void LocalPlayerInteractionStateChanged(InteractionMode interactionMode)
    {
    }


    public void OnLocalPlayerClassAbilityUsableChanged(bool usable)
    {
    }

    public void OnLocalPlayerUsedClassAbility(ClassAbility classAbility)
    {
    }

    public void OnLocalPlayerClassAbilityEnteredCooldown(ClassAbility classAbility)
    {
    }




    public void Update()
    {
    }
}
