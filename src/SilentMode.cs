/*
 * Switches a ship between silent mode states and applies their effects. Entering Active adds four
 * stat modifiers through the switch clicker's add button, quiets the parent's thrusters and
 * registers with the child void drive; Open and Closed undo these. Update drops an active mode to
 * Closed as soon as ConditionsOkForActiveState fails. Requests go through StateSwitchRequested,
 * which the switch clicker also calls. OwnerApplySilentModeState does the work and then notifies
 * onModeSwitched and the view event bus.
 */
using System;
using System.Linq;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Game.Player;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using Gameplay.Utilities;
using UnityEngine;

public partial class SilentMode : MonoBehaviour
{
    /// <summary>
    /// Each modifier is a PercentMultiplier of 0.5 on one variance stat, tagged with the stat it
    /// belongs to.
    /// </summary>
    public readonly StatMod[] _modifiers = new StatMod[]
    {
        new StatMod(Game.Stats.Value.ReactorVariance, StatModType.PercentMultiplier, 0.5f, Game.Stats.Tag.Reactor),
        new StatMod(Game.Stats.Value.BiliumConsumptionVariance, StatModType.PercentMultiplier, 0.5f, Game.Stats.Tag.BiliumConsumption),
        new StatMod(Game.Stats.Value.HeatPerShotVariance, StatModType.PercentMultiplier, 0.5f, Game.Stats.Tag.HeatPerShot),
        new StatMod(Game.Stats.Value.OverheatThresholdVariance, StatModType.PercentMultiplier, 0.5f, Game.Stats.Tag.OverheatThreshold),
    };
    public readonly SimpleModSource _modSource = new SimpleModSource(nameof(SilentMode));
    
    public SwitchClicker switchClicker;
    public Action<SilentModeState> onModeSwitched;

    public SilentModeState GetState()
    {
        return _state;
    }

    public SilentModeState _state = SilentModeState.Closed;

    public ThrusterBoosterController _thrusterBoosterController;
    public VoidDriveModule _voidDriveModule;

    public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

    public void Awake()
    {
        switchClicker.OnInteractCallback = StateSwitchRequested;
        // The thruster controller must sit on the parent and the void drive on a child, since both
        // are dereferenced on every state change.
        _thrusterBoosterController = transform.parent.GetComponent<ThrusterBoosterController>();
        _voidDriveModule = GetComponentInChildren<VoidDriveModule>();
    }

    public void OnDestroy()
    {
        RemoveSilentModeMods();
    }

    public void Update()
    {
        if (_state == SilentModeState.Active)
        {
             if (!ConditionsOkForActiveState())
             {
                 RequestStateSwitch(SilentModeState.Closed);
             }
        }
    }
    
    public void RequestStateSwitch(SilentModeState state)
    {
        StateSwitchRequested(state);
    }
    
    public void OwnerApplySilentModeState(SilentModeState state)
    {
        switch (state)
        {
            case SilentModeState.Active:
                // A negative index means the modifiers were not added. In that case nothing is
                // applied, the state stays as it was, and the notifications below still report
                // that old state.
                var modIndex = switchClicker.addButton.AddModCheck(_modifiers);
                if (modIndex >= 0)
                {
                    switchClicker.addButton.MarkBinaryButton(modIndex);
                    _thrusterBoosterController.SetQuietThrusterState(true);
                    _voidDriveModule.RegisterSilentMode(this);
                    _state = state;
                }
                break;
            
            case SilentModeState.Open:
                switchClicker.addButton.RemoveModCheck();
                switchClicker.addButton.ClearVisuals();
                _thrusterBoosterController.SetQuietThrusterState(false);
                _voidDriveModule.UnregisterSilentMode(this);
                _state = state;
                break;
            
            // Unlike Open, which only removes the add button's mod check, Closed removes the
            // silent mode modifiers.
            case SilentModeState.Closed:
                RemoveSilentModeMods();
                switchClicker.addButton.ClearVisuals();
                _thrusterBoosterController.SetQuietThrusterState(false);
                _voidDriveModule.UnregisterSilentMode(this);
                _state = state;
                break;
        }

        onModeSwitched?.Invoke(_state);
        SYSALIN.Client.ViewEventBus.Instance?.OnSilentModeChanged?.Publish(_state);
    }

    public bool ConditionsOkForActiveState()
    {
        // Do not switch if the button is being pressed, otherwise we will have errors since we unsubscribe from this event once
        if (switchClicker.switchButtonParent.activeInHierarchy)
            return switchClicker.switchButton.state != ButtonStates.ButtonDown;

        // Checked only when the switch button's parent is inactive; if neither is active in the
        // hierarchy the conditions fail and Update closes the mode.
        if (switchClicker.addButton.activeInHierarchy)
            return switchClicker.addButton.state != ButtonStates.ButtonDown;
        
        return false;
    }

    /// <summary>
    /// Updates only local visuals and the thruster controller, without changing _state or notifying
    /// listeners.
    /// </summary>
    public void LocalOnlyStateSwitch(SilentModeState state)
    {
        switch (state)
        {
            case SilentModeState.Active:
                switchClicker.addButton.SwitchToAddNoMarkedClient();
                break;
            
            case SilentModeState.Open:
                switchClicker.addButton.ClearVisualsClient();
                _thrusterBoosterController.OnOperatedOn();
                break;
            
            case SilentModeState.Closed:
                switchClicker.addButton.ClearVisualsClient();
                _thrusterBoosterController.OnOperatedOn();
                break;
        }
    }

    [JetBrains.Annotations.UsedImplicitly] 
    public void ToggleState()
    {
        // Open and Closed both toggle to Active, while Active toggles to Open rather than Closed.
        if (_state != SilentModeState.Active)
            RequestStateSwitch(SilentModeState.Active);
        else if (_state == SilentModeState.Active)
            RequestStateSwitch(SilentModeState.Open);
    }
}
