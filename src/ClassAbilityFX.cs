using UnityEngine;

/// <summary>
/// The effects of one class ability: bound to the ability, it subscribes to the ability's events
/// and shows what the ability does.
/// </summary>
public abstract class ClassAbilityFX<T> : MonoBehaviour where T : ClassAbility
{
    public T boundTo;

    public T BoundTo => boundTo;

    public abstract void SubscribeToAbility();
    public abstract void UnsubscribeToAbility();

    /// <summary>
    /// Binds the effects to <paramref name="ability"/>, leaving the one bound before.
    /// </summary>
    public void Bind(T ability)
    {
        if (boundTo == ability) return;
        if (boundTo != null) UnsubscribeToAbility();
        boundTo = ability;
        if (boundTo != null) SubscribeToAbility();
    }

    /// <summary>
    /// Called when a use of the ability is about to end.
    /// </summary>
    public virtual void ClassAbilityUsedEnd(ClassAbility classAbility)
    {
    }

    public virtual void OnDestroy()
    {
        if (boundTo != null) UnsubscribeToAbility();
    }
}
