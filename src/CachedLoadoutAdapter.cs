using System.Collections;
using UnityEngine;

/// <summary>
/// Opens the loadout page for a character, for instance when its clone tube runs out of
/// biomass.
/// </summary>
public class CachedLoadoutAdapter : MonoBehaviour
{
    public bool PageOpen;

    /// <summary>
    /// Opens the page on the next frame.
    /// </summary>
    public IEnumerator LaunchPage()
    {
        yield return null;
        PageOpen = true;
    }
}
