using UnityEngine;

/// <summary>
/// The game's installation on this machine, present once the installed content is loaded;
/// host-side achievement metrics are read only while it is.
/// </summary>
public class InstallationManager : MonoBehaviour
{
    public static InstallationManager Instance { get; private set; }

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
}
