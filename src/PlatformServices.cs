using System;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// The platform's user file storage, kept on this machine: a saved file is held as JSON text under
/// its name, and the save and the load answer at once.
/// </summary>
public static partial class PlatformServices
{
    private static readonly Dictionary<string, string> Files = new Dictionary<string, string>();

    public static IReadOnlyDictionary<string, string> SavedFiles => Files;

    public static void SaveUserFile(string fileName, object data, Action<GameSaveResult> onDone)
    {
        Files[fileName] = JsonConvert.SerializeObject(data);
        onDone?.Invoke(new GameSaveResult { isDone = true, success = true });
    }

    /// <summary>
    /// Reads the file saved under fileName into data; the answer is unsuccessful when there is none.
    /// </summary>
    public static void LoadUserFile(string fileName, object data, Action<GameSaveResult> onDone)
    {
        bool found = Files.TryGetValue(fileName, out var text);
        if (found)
            JsonConvert.PopulateObject(text, data);
        onDone?.Invoke(new GameSaveResult { isDone = true, success = found });
    }
}
