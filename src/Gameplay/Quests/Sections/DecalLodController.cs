using UnityEngine;

/// <summary>
/// Keeps decal detail around the player's ship: the zone around it open, and the detail level
/// controlled there.
/// </summary>
public class DecalLodController : MonoBehaviour
{
    /// <summary>
    /// The controller of the scene; null while there is none.
    /// </summary>
    public static DecalLodController ActiveController { get; private set; }

    public bool ZoneOpen { get; private set; }

    public bool ControllingLOD { get; private set; }

    public void Awake()
    {
        ActiveController = this;
    }

    public void OnDestroy()
    {
        if (ActiveController == this)
            ActiveController = null;
    }

    public void OpenZoneAroundPlayerShip()
    {
        ZoneOpen = true;
    }

    public void ControlLODAroundPlayerShip()
    {
        ControllingLOD = true;
    }
}
