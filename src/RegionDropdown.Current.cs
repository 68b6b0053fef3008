using UnityEngine;

public partial class RegionDropdown
{
    /// <summary>
    /// The region chosen in the dropdown: the dropdown's value is a list index into the available
    /// regions (as RegionSelected reads it); any other value is taken as the code itself.
    /// </summary>
    public string value
    {
        get
        {
            string raw = dropdown?.value ?? string.Empty;
            var regions = PNetwork.AvailableRegionsList;
            return int.TryParse(raw, out int index) && index >= 0 && index < regions.Count ? regions[index] : raw;
        }
    }

    /// <summary>
    /// The chosen region's code; empty when none is chosen.
    /// </summary>
    public string CurrentRegion => value ?? string.Empty;
}
