using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks the performance tier of this device: the tier with the most video memory that the device
/// still has. With no tier that fits, the default tier (lowest settings, the screen's own
/// resolution) is used.
/// </summary>
public class DevicePerformance
{
    public static readonly DevicePerformance cache = new DevicePerformance();

    public readonly List<DevicePerformanceTier> Tiers = new List<DevicePerformanceTier>();

    private DevicePerformanceTier _default;

    public DevicePerformanceTier GetDevicePerformanceTier()
    {
        DevicePerformanceTier best = null;
        int memory = SystemInfo.graphicsMemorySize;
        foreach (var tier in Tiers)
        {
            if (tier.MinGraphicsMemory <= memory && (best == null || tier.MinGraphicsMemory > best.MinGraphicsMemory))
            {
                best = tier;
            }
        }

        return best ?? (_default ??= new DevicePerformanceTier { Name = "Default", DefaultRenderResolution = Screen.currentResolution });
    }
}
