using System;
using UnityEngine;

/// <summary>
/// A spacecraft's drive: whether it runs, and the notice when that changes.
/// </summary>
public class SpacecraftDriveBase : MonoBehaviour
{
    [SerializeField]
    public bool isOn;

    public event Action<bool> OnStateChange;

    public bool IsOn
    {
        get => isOn;
        set
        {
            if (isOn == value)
                return;

            isOn = value;
            OnStateChange?.Invoke(value);
        }
    }
}
