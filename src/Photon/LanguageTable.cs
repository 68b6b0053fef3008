/// <summary>
/// The languages messages can be shown in.
/// </summary>
public static class LanguageTable
{
    public enum Language
    {
        english
    }
}
