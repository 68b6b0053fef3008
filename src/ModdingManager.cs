using UnityEngine;

/// <summary>
/// Keeps which mods are in use: mods that change the shared session, mods used only on this
/// machine, and the developer modes that change game variables.
/// </summary>
public class ModdingManager : MonoBehaviour
{
    public static ModdingManager Instance { get; private set; }

    public static bool IsSSDevModUsed;
    public static bool IsUseDevModUsed;
    public static bool IsPALDevModUsed;
    public static bool IsNPYDevModUsed;

    /// <summary>
    /// Set while the modded-room alert is open, so it opens once.
    /// </summary>
    public static bool IsNotificationOpen;

    public int SessionModCount { get; private set; }
    public int LocalModCount { get; private set; }

    public void Awake()
    {
        Instance = this;
    }

    public void OnDestroy()
    {
        if (Instance == this)
            Instance = null;
    }

    /// <summary>
    /// Counts a mod that changes the session; the session is modded from then on.
    /// </summary>
    public ModdingType RegisterSessionMod()
    {
        SessionModCount++;
        return ModdingType.mod_session;
    }

    public void RegisterLocalModUse()
    {
        LocalModCount++;
    }
}
