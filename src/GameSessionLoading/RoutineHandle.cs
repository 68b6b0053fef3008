using System;
using System.Collections.Generic;

/// <summary>
/// A step of a sector load routine.
/// </summary>
public abstract class RoutineOperation
{
    public abstract void Execute(RoutineHandle routine);
}

/// <summary>
/// Runs the steps of a sector load in order, then tells its listeners which sector was loaded.
/// </summary>
public class RoutineHandle
{
    private readonly List<RoutineOperation> operations;

    public RoutineHandle(params RoutineOperation[] operations)
    {
        this.operations = new List<RoutineOperation>(operations);
    }

    /// <summary>
    /// The sector the routine loaded; set by its steps.
    /// </summary>
    public Code.Gameplay.Sector Sector { get; set; }

    public bool IsCompleted { get; private set; }

    public event Action<Code.Gameplay.Sector> OnRoutineCompleted;

    public void Exec()
    {
        foreach (RoutineOperation operation in operations)
        {
            operation.Execute(this);
        }

        IsCompleted = true;
        OnRoutineCompleted?.Invoke(Sector);
    }
}
