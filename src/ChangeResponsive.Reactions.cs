using System;
using System.Collections.Generic;

public abstract partial class ChangeResponsive<T>
{
    [NonSerialized]
    private bool delayActions;

    [NonSerialized]
    private bool hasDelayedChange;

    [NonSerialized]
    private bool isValidating;

    [NonSerialized]
    private T pendingValue;

    /// <summary>
    /// While set, changes are stored but the reactions wait; they run once with the latest value
    /// when it is cleared.
    /// </summary>
    public bool DelayActions
    {
        get => delayActions;
        set
        {
            delayActions = value;
            if (!delayActions && hasDelayedChange)
            {
                hasDelayedChange = false;
                NotifyChange(currentValue);
            }
        }
    }

    public T Get() => currentValue;

    /// <summary>
    /// Takes the new value if every registered condition allows the change from the current one,
    /// then lets the reactions know; a refused change calls OnChangeDeclined. skipValidation
    /// takes it without asking the conditions. A condition that asks for the same change again
    /// while it is being checked does not start it a second time.
    /// </summary>
    public void Set(T newValue, bool skipValidation = false) => RequestChange(newValue, skipValidation);

    /// <summary>
    /// Hands the new value to the reactions, or keeps it for later while DelayActions is set.
    /// A reaction that sets another value stops the rest hearing this one: they have heard the
    /// newer value already.
    /// </summary>
    private void NotifyChange(T value)
    {
        if (delayActions)
        {
            hasDelayedChange = true;
            return;
        }

        if (OnChange == null)
            return;
        foreach (Action<T> reaction in OnChange.GetInvocationList())
        {
            if (!Equals(currentValue, value))
                return;
            reaction(value);
        }
    }

    /// <summary>
    /// Sets the value back to the type's default.
    /// </summary>
    public void Reset() => Set(default);

    /// <summary>
    /// Adds a condition that a change from the old to the new value must pass.
    /// </summary>
    public void Register(Func<T, T, bool> condition)
    {
        ChangeValidators ??= new List<Func<T, T, bool>>();
        ChangeValidators.Add(condition);
    }

    public void UnregisterCondition(Func<T, T, bool> condition) => ChangeValidators?.Remove(condition);

    public void ReactToChange(Action<T> reaction) => OnChange += reaction;

    /// <summary>
    /// Adds a reaction on behalf of owner, naming the value it watches; the same as ReactToChange.
    /// </summary>
    public void Register(object owner, Action<T> reaction, string valueName) => ReactToChange(reaction);

    public void UnregisterReaction(Action<T> reaction) => OnChange -= reaction;
}
