using System;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine;

/// <summary>
/// The ability that comes with a player's class: it cools down after use, may be slotted with a
/// capstone, and tells the HUD when it is used and when it becomes usable or not.
/// </summary>
[DefaultStartType(AbilityStartType.Manual)]
public abstract partial class ClassAbility : Ability
{
    /// <summary>
    /// Which class this ability belongs to (the class type of the player's class state).
    /// </summary>
    public int ClassAbilityIndex;

    /// <summary>
    /// Seconds before the ability can be used again after it stops.
    /// </summary>
    public float AbilityCooldown;

    /// <summary>
    /// True when the player has slotted this ability's capstone upgrade.
    /// </summary>
    public bool SlottedCapstone;

    /// <summary>
    /// True while the ability is moving the character itself.
    /// </summary>
    [NonSerialized] public bool Moved;

    /// <summary>
    /// Time since level load when the ability was last active.
    /// </summary>
    [NonSerialized] public float objLastActiveTime;

    private bool _usable = true;

    public event Action<bool> UsableStatusChanged;
    public event Action<ClassAbility> Used;

    public bool IsUsable => _usable;

    /// <summary>
    /// Sets whether the ability can be used now; listeners hear only of changes.
    /// </summary>
    public void SetUsable(bool usable)
    {
        if (_usable == usable) return;
        _usable = usable;
        UsableStatusChanged?.Invoke(usable);
    }

    public override bool CanStartAbility()
    {
        return _usable && base.CanStartAbility();
    }

    /// <summary>
    /// Further checks a subclass runs once the ability is allowed to start.
    /// </summary>
    public virtual void OnCanStartAbilityAdditionalChecks()
    {
    }

    /// <summary>
    /// How much the ability moves the character by itself this frame; 0 when it does not.
    /// </summary>
    public virtual float ShouldMoveSelf()
    {
        return 0f;
    }

    public override void AbilityStarted()
    {
        base.AbilityStarted();
        objLastActiveTime = Time.timeSinceLevelLoad;
        graceTimeStart = Time.time;
        OnClassAbilitySelected();
        Used?.Invoke(this);
    }

    public override void AbilityStopped(bool force)
    {
        base.AbilityStopped(force);
        objLastActiveTime = Time.timeSinceLevelLoad;
        OnClassAbilityUnselected();
    }
}
