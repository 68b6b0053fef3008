using System;
using SYSALIN.Ship.Modules;

/// <summary>
/// Reports what happens in the hub flow to whoever listens: here the unlockables unlocked.
/// </summary>
public static class HubFlowReporter
{
    private static event Action<GUIDUnion, FabricatorModule.ItemUnlockType> UnlockableUnlocked;

    public static void RegisterUnlockableUnlockedEvents(Action<GUIDUnion, FabricatorModule.ItemUnlockType> handler)
    {
        UnlockableUnlocked += handler;
    }

    public static void UnregisterUnlockableUnlockedEvents(Action<GUIDUnion, FabricatorModule.ItemUnlockType> handler)
    {
        UnlockableUnlocked -= handler;
    }

    public static void ReportUnlockableUnlocked(GUIDUnion item, FabricatorModule.ItemUnlockType unlockType)
    {
        UnlockableUnlocked?.Invoke(item, unlockType);
    }
}
