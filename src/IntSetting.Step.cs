public partial class IntSetting
{
    /// <summary>
    /// The distance between two values the slider offers in its step modes; at least 1.
    /// </summary>
    public int step = 1;
}
