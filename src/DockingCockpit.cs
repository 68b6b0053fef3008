using UnityEngine;

/// <summary>
/// The cockpit a player docks a vehicle from; main is the one the local player sits in.
/// </summary>
public class DockingCockpit : MonoBehaviour
{
    public static DockingCockpit main;

    public MovementManager movementManager = new MovementManager();

    public bool IsOccupied;

    public void Occupy()
    {
        IsOccupied = true;
        main = this;
    }

    public void Unoccupy()
    {
        IsOccupied = false;
        if (main == this)
        {
            main = null;
        }
    }

    /// <summary>
    /// Moves the docked vehicle; StopPhysics halts it.
    /// </summary>
    public class MovementManager
    {
        public bool StopPhysics;
    }
}
