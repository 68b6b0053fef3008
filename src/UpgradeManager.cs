using System;
using UnityEngine;

/// <summary>
/// The ship upgrades' manager; Instance is the one awake, null when there is none.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
    public static UpgradeManager Instance { get; private set; }

    /// <summary>
    /// Raised each time a newly granted upgrade should be equipped if it can be.
    /// </summary>
    public event Action AutoEquipNewUpgradeRequested;

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Asks for the newest upgrade to be equipped.
    /// </summary>
    public void AttemptAutoEquipNewUpgrade()
    {
        AutoEquipNewUpgradeRequested?.Invoke();
    }
}
