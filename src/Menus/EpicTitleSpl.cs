using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The Epic title settings the game ships in its streaming assets (EpicTitle.ini, key=value
/// lines).
/// </summary>
public static class EpicTitleSpl
{
    public const string FileName = "EpicTitle.ini";

    public static readonly Dictionary<string, string> IniData = new Dictionary<string, string>();

    /// <summary>
    /// Reads the file again; without one, no settings are kept.
    /// </summary>
    public static void RefreshIniData()
    {
        IniData.Clear();
        string path = Path.Combine(Application.streamingAssetsPath ?? string.Empty, FileName);
        if (!File.Exists(path))
            return;

        foreach (string line in File.ReadAllLines(path))
        {
            int split = line.IndexOf('=');
            if (split <= 0 || line.TrimStart().StartsWith(";"))
                continue;
            IniData[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
        }
    }
}
