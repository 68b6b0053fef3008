namespace ResourceAssets
{
    /// <summary>
    /// An area effect (a zone that affects what is inside).
    /// </summary>
    public class AreaDef : DescriptiveDef
    {
    }
}
