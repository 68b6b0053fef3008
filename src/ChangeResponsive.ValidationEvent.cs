using System;

public abstract partial class ChangeResponsive<T>
{
    /// <summary>
    /// The change conditions as an event: a handler gets the old and the new value and answers
    /// whether the change may happen.
    /// </summary>
    public event Func<T, T, bool> OnChangeValidation
    {
        add => Register(value);
        remove => UnregisterCondition(value);
    }
}
