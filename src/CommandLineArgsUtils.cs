using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads the launch arguments given on the command line for the scene that is open:
/// "-SceneName {json}" hands the JSON to that scene's ArgsParser.
/// </summary>
public static class CommandLineArgsUtils
{
    public static string GetLaunchArgsOfScene()
    {
        return GetLaunchArgs(SceneManager.GetActiveScene().name);
    }

    public static string GetLaunchArgs(string sceneName)
    {
        var args = Environment.GetCommandLineArgs();
        var key = "-" + sceneName;
        for (int i = 0; i < args.Length - 1; i++)
        {
            if (string.Equals(args[i], key, StringComparison.OrdinalIgnoreCase))
            {
                return args[i + 1];
            }
        }

        return null;
    }
}
