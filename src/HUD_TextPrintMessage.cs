using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// A text message printed on the HUD.
/// </summary>
public class HUD_TextPrintMessage : ScriptableObject
{
    /// <summary>
    /// When empty, the default print settings apply.
    /// </summary>
    [Tooltip("Settings for this particular message. Leave blank to use default")]
    public PrintTextSettings Settings;
    public DefaultableLocalizedString Text;
    /// <summary>
    /// The kind of message, as system headers carry it.
    /// </summary>
    public byte messageType;
}
