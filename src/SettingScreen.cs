/*
 * Holds the display settings (monitor, screen mode, v-sync, resolution, refresh rate and target
 * framerate) as slots of a SettingFunction. It keeps their option lists consistent with the
 * _resolutionsAndRefreshRates helper. Load fills the monitor list and then the resolution list.
 * Load(SettingsModel) restores the indices in the order monitor, resolution, refresh rate before
 * trying to apply them. The change handlers rebuild dependent lists: UpdateRefreshRateList follows
 * monitor, resolution and mode; a windowed mode forces v-sync; and the no-limit v-sync choice
 * trims high rates. Each rebuild re-selects the previously chosen label when it still exists.
 */
using Opsive.Shared.Game;
using PlayFab;
using ResourceAssets;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;

public partial class SettingScreen : SettingFunction
{
    public const int ID_MONITOR = 0;

    public const int ID_SCREEN_MODE = 1;

    public const int ID_VSYNC = 2;

    public const int ID_RESOLUTION = 3;

    public const int ID_REFRESH_RATE = 4;
    
    public const int ID_TARGET_FRAMERATE = 5;

    /// <summary>
    /// These are positions in VsyncModes, in the same order as its labels. SetPreset picks VSYNC as
    /// 0 and FIXED_LIMIT as 2.
    /// </summary>
    public const int VSYNC_OPTION_VSYNC = 0;

    public const int VSYNC_OPTION_NO_LIMIT = 1;

    public const int VSYNC_OPTION_FIXED_LIMIT = 2;

    /// <summary>
    /// This array is index-aligned with ScreenModeStrings, so a ScreenMode index selects the label
    /// and the mode at the same position.
    /// </summary>
    public static FullScreenMode[] SupportedFullScreenModes = new FullScreenMode[3]
    {
        FullScreenMode.Windowed,
        FullScreenMode.ExclusiveFullScreen,
        FullScreenMode.FullScreenWindow
    };

    public ResolutionsAndRefreshRates _resolutionsAndRefreshRates;

    public SettingsBase _settingsBase;

    /// <summary>
    /// A new list is built on every read, so callers may change the returned list freely.
    /// </summary>
    public static List<string> ScreenModeStrings
    {
        get
        {
            List<string> list = new List<string>();
            list.Add("#settings_window_mode_windowed");
            list.Add("#settings_window_mode_fullscreen");
            list.Add("#settings_window_mode_fullscreenwindow");
            return list;
        }
    }

    public static List<string> VsyncModes
    {
        get
        {
            List<string> list = new List<string>();
            list.Add("#settings_vsync_vsync");
            list.Add("#settings_vsync_no_limit");
            list.Add("#settings_vsync_fixed_limit");
            return list;
        }
    }

    /// <summary>
    /// Maps the ScreenMode index through SupportedFullScreenModes. Any index outside 0..2, such as
    /// -1 or 3, gives ExclusiveFullScreen.
    /// </summary>
    public FullScreenMode CurrentFullScreenMode
    {
        get
        {
            int index = ScreenMode.Index;
            if (index >= 0 && index < SupportedFullScreenModes.Length)
            {
                return SupportedFullScreenModes[index];
            }

            return FullScreenMode.ExclusiveFullScreen;
        }
    }

    /// <summary>
    /// Each setting is read from its slot, the ID_ constant named after it.
    /// </summary>
    public StringListSetting Monitor => GetSetting<StringListSetting>(ID_MONITOR);

    public StringListSetting ScreenMode => GetSetting<StringListSetting>(ID_SCREEN_MODE);

    public StringListSetting Resolution => GetSetting<StringListSetting>(ID_RESOLUTION);

    public StringListSetting RefreshRate => GetSetting<StringListSetting>(ID_REFRESH_RATE);

    public StringListSetting VSync => GetSetting<StringListSetting>(ID_VSYNC);

    public IntSetting TargetFramerate => GetSetting<IntSetting>(ID_TARGET_FRAMERATE);

    public override void Load()
    {
        // The monitor list comes first because the helper and UpdateResolutions both read
        // Monitor.Index.
        List<string> suggestions = _resolutionsAndRefreshRates.GetDisplayNames();
        Monitor.Set(suggestions);
        _resolutionsAndRefreshRates.SetDisplay(Monitor.Index);
        UpdateResolutions();
    }

    public override void Load(SettingsModel settingsModel)
    {
        ScreenMode.Index = settingsModel.ScreenMode;
        VSync.Index = settingsModel.VSync;
        int index = settingsModel.Monitor;
        // A saved monitor index at or past the display count falls back to the first display. For
        // example, a saved 2 with two displays becomes 0.
        if (settingsModel.Monitor >= _resolutionsAndRefreshRates.GetDisplayNames().Count)
        {
            index = 0;
        }

        Monitor.Index = index;
        // The helper is pointed at the restored monitor before the resolution and refresh indices
        // are set, because those indices are per monitor.
        _resolutionsAndRefreshRates.SetDisplay(Monitor.Index);
        Resolution.Index = settingsModel.Resolution;
        RefreshRate.Index = settingsModel.RefreshRate;
        // TryApplySetting runs last, so it sees every restored index.
        TryApplySetting();
    }

    public override void Save(SettingsModel settingsModel)
    {
        // Only list positions are stored, not resolution values. On load they are read back
        // against whatever lists exist at that time.
        settingsModel.Monitor = Monitor.Index;
        settingsModel.ScreenMode = ScreenMode.Index;
        settingsModel.VSync = VSync.Index;
        settingsModel.RefreshRate = RefreshRate.Index;
        settingsModel.Resolution = Resolution.Index;
    }

    public override void ApplySetting()
    {
        // The resolution list is rebuilt for the current monitor before the coroutines start.
        UpdateResolutions();
        StartCoroutine(ChangeResolution());
        StartCoroutine(VerifySettingsApplied());
    }

    public override void DeletePlayerPrefs()
    {
        base.DeletePlayerPrefs();
        // FindMonitorIndex runs first so that Monitor matches the connected displays. The other
        // values are then re-seated without broadcasting, and SetAsMemento records the result.
        FindMonitorIndex();
        Monitor.SetWithoutBroadcast(Monitor.Index);
        Resolution.SetWithoutBroadcast(GetDefaultResolutionIndex());
        ScreenMode.SetWithoutBroadcast(5);
        VSync.SetWithoutBroadcast(0);
        TargetFramerate.SetWithoutBroadcast(60);
        SetAsMemento();
    }

    public void OnDisplaysUpdated()
    {
        _resolutionsAndRefreshRates.OnDisplaysUpdated();
        FindMonitorIndex();
    }

    public void OnDisplayChanged()
    {
        FindMonitorIndex();
    }

    /// <summary>
    /// With fewer than two displays, this returns at once and leaves Monitor unchanged. Otherwise
    /// it compares against the memento's monitor, creating the memento first if there is none.
    /// </summary>
    public void FindMonitorIndex()
    {
        if (Display.displays.Length < 2)
        {
            return;
        }

        if (GetMemento() == null)
        {
            SetAsMemento();
        }

        SettingScreen settingScreen = GetMemento() as SettingScreen;
        _resolutionsAndRefreshRates.OnDisplaysUpdated();
        int index = 0;
        int activeDisplay = _resolutionsAndRefreshRates.GetActiveDisplay();
        // If the active display is the one the memento remembers, that index is kept directly.
        if (activeDisplay == settingScreen.Monitor.Index)
        {
            index = activeDisplay;
            Monitor.Index = index;
            return;
        }

        bool monitorSet = false;
        // Only the iteration whose i equals the memento's monitor does any work. A true result
        // from Set stops the search with that index. If the memento's index is not a valid display
        // number, nothing here matches.
        for (int i = 0; i < Display.displays.Length; i++)
        {
            if (i != settingScreen.Monitor.Index)
            {
                continue;
            }

            index = i;
            monitorSet = Monitor.Set(_resolutionsAndRefreshRates.GetDisplayNames());
            if (monitorSet)
            {
                break;
            }
        }

        // The fallback tries displays in order. index ends at the first display where Set returned
        // true, or at the last display if none did.
        if (!monitorSet)
        {
            for (int i = 0; i < Display.displays.Length; i++)
            {
                index = i;
                monitorSet = Monitor.Set(_resolutionsAndRefreshRates.GetDisplayNames());
                if (monitorSet)
                {
                    break;
                }
            }
        }

        // This assignment goes through the Index setter, unlike the SetWithoutBroadcast calls
        // elsewhere.
        Monitor.Index = index;
    }

    /// <summary>
    /// Looks for the device tier's default render resolution among the memento monitor's
    /// resolutions, by exact width and height. With no match, such as a 2560x1440 default on a
    /// monitor offering only 1920x1080, it returns 0, the first entry.
    /// </summary>
    public int GetDefaultResolutionIndex()
    {
        SettingScreen settingScreen = GetMemento() as SettingScreen;
        List<RectInt> resolutions = _resolutionsAndRefreshRates.GetResolutions(settingScreen.Monitor.Index);
        UnityEngine.Resolution defaultResolution = DevicePerformance.cache.GetDevicePerformanceTier().DefaultRenderResolution;
        int result = 0;
        for (int i = 0; i < resolutions.Count; i++)
        {
            if (resolutions[i].width == defaultResolution.width && resolutions[i].height == defaultResolution.height)
            {
                result = i;
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Clamps the tier's default refresh index to the last rate for the current monitor and
    /// resolution. With 3 rates, a tier index of 5 gives 2, and a tier index of 1 stays 1. With no
    /// rates, the result is -1.
    /// </summary>
    public int GetDefaultRefreshRateIndex(int defaultResolutionIndex)
    {
        List<int> refreshRates = _resolutionsAndRefreshRates.GetRefreshRates(Monitor.Index, Resolution.Index);
        int refreshRateIndex = DevicePerformance.cache.GetDevicePerformanceTier().DefaultRefreshRateIndex;
        if (refreshRateIndex >= refreshRates.Count - 1)
        {
            return refreshRates.Count - 1;
        }

        return refreshRateIndex;
    }

    public void SetAsMemento()
    {
        base.SetAsMemento();
    }

    /// <summary>
    /// Returns true when the active display already equals index. Otherwise, if the active display
    /// is a valid display number, the helper and Monitor move to that active display without
    /// broadcasting, and true is returned. It returns false only when the active display is out of
    /// range.
    /// </summary>
    public bool TrySetActiveMonitor(int index)
    {
        int monitorIndex = _resolutionsAndRefreshRates.GetActiveDisplay();
        if (monitorIndex == index)
        {
            return true;
        }

        if (monitorIndex >= 0 && monitorIndex < Display.displays.Length)
        {
            _resolutionsAndRefreshRates.SetDisplay(monitorIndex);
            Monitor.SetWithoutBroadcast(monitorIndex);
            return true;
        }

        return false;
    }

    public override void SetPreset(int index)
    {
        DevicePerformanceTier.ScreenSettings screenSettings = DevicePerformance.cache.GetDevicePerformanceTier().ScreenSettings;
        Resolution.Index = GetDefaultResolutionIndex();
        RefreshRate.Index = GetDefaultRefreshRateIndex(Resolution.Index);
        // Position 2 in SupportedFullScreenModes, which is FullScreenWindow.
        ScreenMode.Index = 2;
        // A MaxRefreshRate of -1 picks VSYNC_OPTION_VSYNC; any other value picks
        // VSYNC_OPTION_FIXED_LIMIT.
        VSync.Index = ((screenSettings.MaxRefreshRate == -1) ? 0 : 2);
        TargetFramerate.Index = screenSettings.TargetFramerate;
        // The resolution list is rebuilt only when SetWithoutBroadcast returns true.
        if (Monitor.SetWithoutBroadcast(Monitor.Index))
        {
            UpdateResolutions();
        }
    }

    public static List<string> MonitorOptions()
    {
        List<DisplayInfo> displays = new List<DisplayInfo>();
        Screen.GetDisplayLayout(displays);
        // Display names come from Unity's display layout, in layout order.
        return displays.Select(display => display.name).ToList();
    }

    public void VsyncChanged(string a)
    {
        // Only the no-limit label is handled; other v-sync choices leave the refresh list
        // untouched.
        if (a == "#settings_vsync_no_limit")
        {
            // Broadcasting is off on both settings while the refresh list is replaced, and is
            // turned back on afterwards.
            Resolution.DoesBroadcast = false;
            RefreshRate.DoesBroadcast = false;
            string originalValue = RefreshRate.ListValues[RefreshRate.Index];
            // Rates are fetched for the current screen resolution in FullScreenWindow mode,
            // whatever mode is selected.
            List<int> refreshRates = _resolutionsAndRefreshRates.GetRefreshRates(Monitor.Index, Screen.currentResolution, FullScreenMode.FullScreenWindow);
            List<int> highRateIndices = new List<int>();
            // Collects only the leading run of rates above 120 and stops at the first rate of 120
            // or less. For example, [144, 165, 60, 240] drops 144 and 165 but keeps 240.
            for (int i = 0; i < refreshRates.Count; i++)
            {
                if (refreshRates[i] > 120)
                {
                    highRateIndices.Add(i);
                    continue;
                }

                break;
            }

            // Removal runs from the back so that earlier removals don't shift the positions still
            // to be removed.
            for (int i = highRateIndices.Count - 1; i >= 0; i--)
            {
                refreshRates.RemoveAt(highRateIndices[i]);
            }

            List<string> rateLabels = new List<string>();
            for (int i = 0; i < refreshRates.Count; i++)
            {
                // Each rate is multiplied by 0.01 and shown with two decimals, so 6000 gives
                // "60.00". UpdateRefreshRateList uses the same format, so labels from both methods
                // compare equal.
                rateLabels.Add(string.Format("{0:F2}", (double)refreshRates[i] * 0.01));
            }

            RefreshRate.SetList(rateLabels, originalValue);
            RefreshRate.DoesBroadcast = true;
            Resolution.DoesBroadcast = true;
        }
    }

    public void ScreenModeChanged(string a)
    {
        if (a == "#settings_window_mode_windowed")
        {
            // Windowed mode forces VSYNC_OPTION_VSYNC through the broadcasting Index setter.
            VSync.Index = 0;
        }
    }

    public void UpdateRefreshRateList(string obj)
    {
        Resolution.DoesBroadcast = false;
        RefreshRate.DoesBroadcast = false;
        // The selected label is read before the list is replaced, so the same rate can be chosen
        // again.
        string originalValue = RefreshRate.ListValues[RefreshRate.Index];
        List<int> refreshRates = _resolutionsAndRefreshRates.GetRefreshRates(Monitor.Index, Resolution.Index, CurrentFullScreenMode);
        List<string> rateLabels = new List<string>();
        int selectedIndex = 0;
        // A label equal to the old one selects its position, and otherwise the first rate is
        // selected. If equal labels appear twice, the later one wins.
        for (int i = 0; i < refreshRates.Count; i++)
        {
            rateLabels.Add(string.Format("{0:F2}", (double)refreshRates[i] * 0.01));
            if (rateLabels[i] == originalValue)
            {
                selectedIndex = i;
            }
        }

        // An empty rate list makes rateLabels[0] throw here.
        RefreshRate.SetList(rateLabels, rateLabels[selectedIndex]);
        RefreshRate.DoesBroadcast = true;
        Resolution.DoesBroadcast = true;
    }

    public void UpdateResolutions()
    {
        // The previous selection, as a "WxH" label, is kept across the rebuild when the monitor
        // still offers it.
        string value = Resolution.ListValues[Resolution.Index];
        List<RectInt> resolutions = _resolutionsAndRefreshRates.GetResolutions(Monitor.Index);
        List<string> resolutionLabels = new List<string>();
        int selectedIndex = 0;
        for (int i = 0; i < resolutions.Count; i++)
        {
            // Labels are width, "x", height, as in 1920x1080. When the old label is gone, the
            // selection falls back to position 0.
            resolutionLabels.Add(resolutions[i].width + "x" + resolutions[i].height);
            if (resolutionLabels[i] == value)
            {
                selectedIndex = i;
            }
        }

        Resolution.SetList(resolutionLabels, resolutionLabels[selectedIndex]);
    }

    public void SetResolution()
    {
        _resolutionsAndRefreshRates.SetActiveResolution(Monitor.Index, Resolution.Index, RefreshRate.Index);
        // Screen.currentResolution is read after the helper has applied the chosen monitor,
        // resolution and refresh indices.
        UnityEngine.Resolution current = Screen.currentResolution;
        // When the setting is dirty, the override uses the current width, height, refresh ratio
        // and selected mode. Otherwise any resolution override is turned off.
        if (base._isDirty)
        {
            ResolutionOverrider.cache.OverrideResolution(current.width, current.height, CurrentFullScreenMode, (float)current.refreshRateRatio.value);
        }
        else
        {
            ResolutionOverrider.cache.DisableResolutionOverride();
        }
    }

    public IEnumerator VerifySettingsApplied()
    {
        yield break;
    }
}
