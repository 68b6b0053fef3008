using System;
using UnityEngine;

/// <summary>
/// Opens one web address in the system's browser.
/// </summary>
public class UIWebBrowserLaunch
{
    public readonly string Url;

    public UIWebBrowserLaunch(string url)
    {
        Url = url;
    }

    /// <summary>
    /// Hands the address to the system's browser and then calls onOpened; false, and nothing
    /// opened, when the address is not a well-formed absolute one.
    /// </summary>
    public bool Open(Action onOpened)
    {
        if (!Uri.IsWellFormedUriString(Url, UriKind.Absolute))
        {
            Debug.LogWarning("Not opening malformed address: " + Url);
            return false;
        }

        Application.OpenURL(Url);
        onOpened?.Invoke();
        return true;
    }
}
