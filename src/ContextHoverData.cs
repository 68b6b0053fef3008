using UI.Core;
using SYSALIN.Client.Player.Interactions;

public class ContextHoverData
{
    public ContextInfoViewModel ContextInfo;
    
    public ContextDisplay DisplayMode { get; set; }

    /// <summary>
    /// Display mode of each context info type that shows less than header, icon and body.
    /// </summary>
    public static readonly System.Collections.Generic.Dictionary<System.Type, ContextDisplay> displayModes = new System.Collections.Generic.Dictionary<System.Type, ContextDisplay>();

    /// <summary>
    /// The mode set for the type or its nearest base type; header, icon and body when none is.
    /// </summary>
    public static ContextDisplay GetContextDisplayMode(System.Type type)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            if (displayModes.TryGetValue(t, out var mode))
                return mode;
        }
        return ContextDisplay.header | ContextDisplay.icon | ContextDisplay.body;
    }
        
    /// <summary>
    /// Flags start at 1 &lt;&lt; 1, so the value 1 is not a display mode.
    /// </summary>
    [System.Flags]
    public enum ContextDisplay
    {
        header = 1 << 1,
        icon = 1 << 2,
        body = 1 << 3
    }
}
