using UnityEngine;

/// <summary>
/// The vehicle cockpit the local player is in and who owns it.
/// </summary>
public class VehicleCockpitManager : MonoBehaviour
{
    public static VehicleCockpitManager Local;

    /// <summary>
    /// The object that owns the cockpit; null while no one does.
    /// </summary>
    public Object Owner;

    public void Awake()
    {
        Local = this;
    }
}
