using System;
using UnityEngine;

/// <summary>
/// The core of a ship's central computer: whether it has power, and the notice when that changes.
/// </summary>
public class ComputerCore : MonoBehaviour
{
    [SerializeField]
    public bool isPowered;

    public event Action<bool> OnPowerChange;

    public bool IsPowered
    {
        get => isPowered;
        set
        {
            if (isPowered == value)
                return;

            isPowered = value;
            OnPowerChange?.Invoke(value);
        }
    }
}
