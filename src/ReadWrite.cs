using System.IO;

/// <summary>
/// Reads and writes text files on this machine.
/// </summary>
public static class ReadWrite
{
    public static bool FileExists(string path)
    {
        return File.Exists(path);
    }

    public static string ReadString(string path)
    {
        return File.ReadAllText(path);
    }

    /// <summary>
    /// Writes the text to the file, making its folder if needed; append adds to the end instead of
    /// replacing the file.
    /// </summary>
    public static void WriteToFile(string text, string path, bool append)
    {
        string folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }
        if (append)
        {
            File.AppendAllText(path, text);
        }
        else
        {
            File.WriteAllText(path, text);
        }
    }
}
