using UI.Core;
using SYSALIN.Client.Player.Interactions;

public class ContextHoverData
{
    public ContextInfoViewModel ContextInfo;
    
    public ContextDisplay DisplayMode { get; set; }
        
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
