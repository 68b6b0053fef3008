/*
 * Logs the application version and build flags at Start. Then, unless DebugLogsEnabled is set, it
 * turns off the Unity logger so later log calls produce nothing, whatever the build type.
 */
using UnityEngine;

public class SilenceDebugLogs : MonoBehaviour
{
    public bool DebugLogsEnabled = false;

    public void Start()
    {
        {
            Debug.Log(Application.version);
            Debug.Log($"Debug.isDebugBuild {Debug.isDebugBuild}");
            Debug.Log($"Application.isEditor {Application.isEditor}");
            Debug.Log($"Application.isPlaying {Application.isPlaying}");
        }

        if (!DebugLogsEnabled)
        {
            Debug.LogWarning($"Removing debug logging on release build: Debug.isDebugBuild = {Debug.isDebugBuild}");
            Debug.unityLogger.logEnabled = false;
        }
    }
}
