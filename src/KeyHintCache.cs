using System.Collections.Generic;

/// <summary>
/// The key hints known by name: which console key code draws each one.
/// </summary>
public static class KeyHintCache
{
    /// <summary>
    /// A key hint: the code of its icon; not valid when the name is unknown.
    /// </summary>
    public struct KeyHint
    {
        public bool Valid;
        public string ConsoleKeyCode;
    }

    private static readonly Dictionary<string, string> s_KeyCodes = new Dictionary<string, string>();

    /// <summary>
    /// Makes the name a key hint drawn with the console key code.
    /// </summary>
    public static void Register(string name, string consoleKeyCode)
    {
        s_KeyCodes[name] = consoleKeyCode;
    }

    public static KeyHint GetKeyHint(string name)
    {
        return name != null && s_KeyCodes.TryGetValue(name, out var code)
            ? new KeyHint { Valid = true, ConsoleKeyCode = code }
            : new KeyHint { Valid = false };
    }
}
