using System;
using System.Collections.Generic;

public abstract partial class ChangeResponsive<T>
{
    /// <summary>
    /// Adds a check that every change must pass: it gets the old and the new value.
    /// </summary>
    public void AddValidator(Func<T, T, bool> validator)
    {
        if (validator == null)
        {
            return;
        }

        ChangeValidators ??= new List<Func<T, T, bool>>();
        ChangeValidators.Add(validator);
    }
}
