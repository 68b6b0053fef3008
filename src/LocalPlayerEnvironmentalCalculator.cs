using System;
using SYSALIN.Client;
using SYSALIN.Network;
using SYSALIN.Ship;

/// <summary>
/// Tells the local player's HUD when environmental objects enter or leave space, through the
/// view bus on which they are announced.
/// </summary>
public static class LocalPlayerEnvironmentalCalculator
{
    public static void RegisterToObjectEnteredSpace(Action<IEnvironmentalObject> handler)
    {
        ViewEventBus.Instance?.Connect(EnvironmentalObjectManager.EVENT_OBJECT_ENTERED_SPACE, handler);
    }

    public static void RegisterToObjectLeftSpace(Action<IEnvironmentalObject> handler)
    {
        ViewEventBus.Instance?.Connect(EnvironmentalObjectManager.EVENT_OBJECT_LEFT_SPACE, handler);
    }

    public static void UnRegisterFromObjectEnteredSpace(Action<IEnvironmentalObject> handler)
    {
        ViewEventBus.Instance?.Disconnect(EnvironmentalObjectManager.EVENT_OBJECT_ENTERED_SPACE, handler);
    }

    public static void UnRegisterFromObjectLeftSpace(Action<IEnvironmentalObject> handler)
    {
        ViewEventBus.Instance?.Disconnect(EnvironmentalObjectManager.EVENT_OBJECT_LEFT_SPACE, handler);
    }
}
