// Stand-in for Graphy (the in-game FPS, RAM and audio monitor overlay): plain components that keep their settings and readings as set; nothing is measured or drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The overlay's manager: which modules it shows (ModulesState) and the presets it cycles through.
/// </summary>
public class GraphyManager : MonoBehaviour
{
    public enum ModulePreset
    {
        FPS_BASIC,
        FPS_TEXT,
        FPS_FULL,
        FPS_TEXT_RAM_TEXT,
        FPS_FULL_RAM_TEXT,
        FPS_FULL_RAM_FULL,
        FPS_TEXT_RAM_TEXT_AUDIO_TEXT,
        FPS_FULL_RAM_TEXT_AUDIO_TEXT,
        FPS_FULL_RAM_FULL_AUDIO_TEXT,
        FPS_FULL_RAM_FULL_AUDIO_FULL,
        FPS_FULL_RAM_FULL_AUDIO_FULL_ADVANCED_FULL,
        FPS_BASIC_ADVANCED_FULL
    }

    public List<ModulePreset> ModulesPresets = new List<ModulePreset>();

    public ModulePreset ModulesState { get; set; }
}

/// <summary>
/// The overlay's frame rate module.
/// </summary>
public class G_FpsMonitor : MonoBehaviour
{
    public float CurrentFPS { get; set; }
    public float AverageFPS { get; set; }
    public float OnePercentFPS { get; set; }
    public float Zero1PercentFps { get; set; }
}

/// <summary>
/// The overlay's memory module.
/// </summary>
public class G_RamMonitor : MonoBehaviour
{
    public float AllocatedRam { get; set; }
    public float ReservedRam { get; set; }
    public float MonoRam { get; set; }
}
