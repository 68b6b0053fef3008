public partial class FlyJetpack
{
    /// <summary>
    /// The sideways thrust input, -1 to 1.
    /// </summary>
    public float InputHorizontal => thrustInputVal.x;

    /// <summary>
    /// The forward thrust input, -1 to 1.
    /// </summary>
    public float InputVertical => thrustInputVal.z;
}
