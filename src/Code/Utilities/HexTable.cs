namespace Code.Utilities
{
    /// <summary>
    /// Named colours as hex codes, for rich-text colour tags.
    /// </summary>
    public static class HexTable
    {
        public const string Kiwi = "#8EE53F";
    }
}
