using Photon.Pun;
using UnityEngine;
using UnityEngine.UIElements;

public partial class RegionDropdown
{
    /// <summary>
    /// A region chooser with its own dropdown field, for a panel to place.
    /// </summary>
    public RegionDropdown()
    {
        dropdown = new DropdownField();
    }

    /// <summary>
    /// The region the player chose (kept in the player preferences when chosen), else the region
    /// the Photon settings fix.
    /// </summary>
    public string RegionKey => PlayerPrefs.GetString("RegionPreferenceOverride", PhotonNetwork.PhotonServerSettings.AppSettings.FixedRegion);
}
