using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The displays of this machine and the resolutions and refresh rates each offers, as the screen
/// settings list them. Refresh rates are whole hundredths of a hertz (6000 is 60 Hz).
/// </summary>
public class ResolutionsAndRefreshRates
{
    private readonly List<DisplayInfo> _displays = new List<DisplayInfo>();
    private int _selectedDisplay;

    public ResolutionsAndRefreshRates()
    {
        OnDisplaysUpdated();
    }

    /// <summary>
    /// Reads the display layout again, after a display was plugged in or out.
    /// </summary>
    public void OnDisplaysUpdated()
    {
        Screen.GetDisplayLayout(_displays);
        if (_selectedDisplay >= _displays.Count)
            _selectedDisplay = 0;
    }

    public List<string> GetDisplayNames()
    {
        return _displays.Select(display => display.name).ToList();
    }

    /// <summary>
    /// The display the settings show resolutions for.
    /// </summary>
    public void SetDisplay(int index)
    {
        _selectedDisplay = index >= 0 && index < _displays.Count ? index : 0;
    }

    /// <summary>
    /// The display the game window is on; -1 when it is none of the known displays.
    /// </summary>
    public int GetActiveDisplay()
    {
        return _displays.IndexOf(Screen.mainWindowDisplayInfo);
    }

    /// <summary>
    /// The sizes the display offers (no larger than the display), smallest first.
    /// </summary>
    public List<RectInt> GetResolutions(int display)
    {
        bool known = display >= 0 && display < _displays.Count;
        return Screen.resolutions
            .Where(r => !known || (r.width <= _displays[display].width && r.height <= _displays[display].height))
            .Select(r => new RectInt(0, 0, r.width, r.height))
            .Distinct()
            .OrderBy(r => r.width).ThenBy(r => r.height)
            .ToList();
    }

    public List<int> GetRefreshRates(int display, int resolutionIndex)
    {
        return GetRefreshRates(display, resolutionIndex, Screen.fullScreenMode);
    }

    public List<int> GetRefreshRates(int display, int resolutionIndex, FullScreenMode mode)
    {
        List<RectInt> resolutions = GetResolutions(display);
        if (resolutionIndex < 0 || resolutionIndex >= resolutions.Count)
            return new List<int>();
        return RatesFor(display, resolutions[resolutionIndex].width, resolutions[resolutionIndex].height, mode);
    }

    public List<int> GetRefreshRates(int display, Resolution resolution, FullScreenMode mode)
    {
        return RatesFor(display, resolution.width, resolution.height, mode);
    }

    /// <summary>
    /// Highest first. Only exclusive full screen picks its own rate; a window keeps the display's.
    /// </summary>
    private List<int> RatesFor(int display, int width, int height, FullScreenMode mode)
    {
        if (mode != FullScreenMode.ExclusiveFullScreen && display >= 0 && display < _displays.Count)
            return new List<int> { ToHundredths(_displays[display].refreshRate) };

        return Screen.resolutions
            .Where(r => r.width == width && r.height == height)
            .Select(r => ToHundredths(r.refreshRateRatio))
            .Distinct()
            .OrderByDescending(rate => rate)
            .ToList();
    }

    /// <summary>
    /// Switches the window to the listed resolution and refresh rate of the display.
    /// </summary>
    public void SetActiveResolution(int display, int resolutionIndex, int refreshRateIndex)
    {
        SetDisplay(display);
        List<RectInt> resolutions = GetResolutions(display);
        if (resolutionIndex < 0 || resolutionIndex >= resolutions.Count)
            return;

        RectInt size = resolutions[resolutionIndex];
        List<int> rates = GetRefreshRates(display, resolutionIndex, Screen.fullScreenMode);
        if (refreshRateIndex >= 0 && refreshRateIndex < rates.Count)
            Screen.SetResolution(size.width, size.height, Screen.fullScreenMode, new RefreshRate { numerator = (uint)rates[refreshRateIndex], denominator = 100 });
        else
            Screen.SetResolution(size.width, size.height, Screen.fullScreenMode);
    }

    private static int ToHundredths(RefreshRate rate) => (int)System.Math.Round(rate.value * 100.0);
}
