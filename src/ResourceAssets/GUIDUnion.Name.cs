public partial struct GUIDUnion
{
    /// <summary>
    /// The id as text.
    /// </summary>
    public string Name => ToString();
}
