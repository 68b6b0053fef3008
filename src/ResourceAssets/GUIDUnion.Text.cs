public partial struct GUIDUnion
{
    /// <summary>
    /// The guid as the text keys use it (its ToString form).
    /// </summary>
    public static implicit operator string(GUIDUnion guid) => guid.ToString();
}
