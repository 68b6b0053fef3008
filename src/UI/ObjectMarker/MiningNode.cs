namespace SYSALIN.Space
{
    /// <summary>
    /// A resource node ships mine.
    /// </summary>
    public class MiningNode : OrbitObject
    {
    }
}
