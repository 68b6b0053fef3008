/// <summary>
/// Layer numbers the code sets on objects by hand.
/// </summary>
public static class LayerConsts
{
    /// <summary>
    /// The layer whose objects only the scope's own camera renders.
    /// </summary>
    public const int CINEMACHINE_RENDER_MASK = 29;
}
