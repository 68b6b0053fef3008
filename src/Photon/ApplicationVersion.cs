using UnityEngine;

/// <summary>
/// The version of the running build.
/// </summary>
public static class ApplicationVersion
{
    public static string GetAppVersion() => Application.version;
}
