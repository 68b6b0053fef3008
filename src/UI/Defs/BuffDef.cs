namespace ResourceAssets
{
    /// <summary>
    /// A buff (a timed effect on a player or object).
    /// </summary>
    public class BuffDef : DescriptiveDef
    {
    }
}
