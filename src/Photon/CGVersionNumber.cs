/*
 * Packs a dotted version into one integer with two decimal digits per part, so builds compare
 * numerically. number re-parses Application.version on every read.
 */
using UnityEngine;

/// <summary>
/// The build's version as one number: "1.4.2" gives 10402.
/// </summary>
public static class CGVersionNumber
{
    public static int number => Parse(Application.version);

    public static int Parse(string version)
    {
        int result = 0;
        string[] parts = (version ?? string.Empty).Split('.');
        for (int i = 0; i < 3; i++)
        {
            // Missing or non-numeric parts count as 0, and parts past the third are ignored: "2.x"
            // gives 20000.
            int part = i < parts.Length && int.TryParse(parts[i], out int value) ? value : 0;
            result = result * 100 + part;
        }
        return result;
    }
}
