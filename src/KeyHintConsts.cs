/// <summary>
/// Names shared by the key hint texts.
/// </summary>
public static class KeyHintConsts
{
    /// <summary>
    /// The class of a text element that shows a key hint.
    /// </summary>
    public const string KEY_HINT_CLASS = "key-hint";
}
