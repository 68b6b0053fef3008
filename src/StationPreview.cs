using SYSALIN.Space;
using UnityEngine;

/// <summary>
/// The station shown as a preview outside a session; effects on it that find no owning orbit
/// object among their parents use the previewed one.
/// </summary>
public class StationPreview : MonoBehaviour
{
    public static StationPreview INSTANCE;

    /// <summary>
    /// The orbit object being previewed.
    /// </summary>
    [SerializeField] public OrbitObject activeOrbitObject;

    public void Awake()
    {
        INSTANCE = this;
    }

    public void OnDestroy()
    {
        if (INSTANCE == this)
        {
            INSTANCE = null;
        }
    }

    public OrbitObject GetActiveOrbitObject()
    {
        return activeOrbitObject;
    }
}
