/*
 * A clicker bound to a byte value. Each click requests a change of the controlled value to the
 * next option, and that value picks the interaction info and is reported through OnStateSet. A
 * bool value, optionally inverted, decides whether it can be clicked. The first initialization
 * check reports the current value once.
 */
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Space;
using Client.Player.Interactions;
using Code.Utilities.Attributes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class MultiOptionClicker : ClickerInteractable
{
    [SerializeField]
    public InteractionInfo[] interactionInfos;
    public UnityEvent<int> OnStateSet;
    public bool _hasDoneFirstInvoke;
    public MemberReference<ChangeResponsiveByte> ControlledValue;
    [SerializeField] public bool decreaseValue = false;
    public ChangeResponsiveByte memValueCache;
    public MemberReference<ChangeResponsiveBool> ChangeBlocker;

    [BoolToggleButtons("Block when True", "Block when False")]
    public bool InverseBlocking;

    /// <summary>
    /// Cached on first read, so a ControlledValue set later by Initialize is not seen once this has
    /// been read.
    /// </summary>
    public ChangeResponsiveByte MemberValue => memValueCache ??= ControlledValue.Value;

    public override void CheckDynamicInitialization()
    {
        var blockerValue = (bool)ChangeBlocker.Value;
        SetClickable(blockerValue);

        if (_hasDoneFirstInvoke == false)
        {
            UpdateSwitchVisualState(MemberValue.Value);
            _hasDoneFirstInvoke = true;
        }

        base.CheckDynamicInitialization();
    }

    /// <summary>
    /// With InverseBlocking false the passed value is used as is; with it true, true makes the
    /// clicker unclickable and false makes it clickable.
    /// </summary>
    public override void SetClickable(bool clickable) => base.SetClickable(InverseBlocking != clickable);

    public void SetClickableInverse(bool unclickable) => SetClickable(!unclickable);

    public void UpdateSwitchVisualState(byte state)
    {
        OnStateSet?.Invoke(state);
    }

    public void UpdateInteractionInfo()
    {
        // The current value indexes interactionInfos directly, so each reachable value needs an
        // entry.
        InteractionInfo = interactionInfos[MemberValue.Value];
    }

    public virtual void Initialize(ChangeResponsiveByte stateIndicatingVar, ChangeResponsiveBool availabilityIndicatingVar = null)
    {
        if (stateIndicatingVar != null)
            ControlledValue = new MemberReference<ChangeResponsiveByte>(stateIndicatingVar);

        if (availabilityIndicatingVar != null)
            ChangeBlocker = new MemberReference<ChangeResponsiveBool>(availabilityIndicatingVar);
    }

    public byte NextClickValue()
    {
        byte value = MemberValue.Value;
        if (decreaseValue)
        {
            // Decreasing mode toggles between 0 and 1: 0 gives 1 and any other value gives 0.
            // Otherwise the value rises by one, and the byte cast wraps 255 to 0.
            return value == 0 ? (byte)1 : (byte)0;
        }
        return (byte)(value + 1);
    }

    public override void HandleClickStart()
    {
        if (MemberValue != null)
            ControlledValue.Value?.RequestChange(NextClickValue());
        base.HandleClickStart();
    }
}
