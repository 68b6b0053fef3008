namespace SYSALIN.Space
{
    /// <summary>
    /// A loose part of a wreck in space; markers show it as a structure.
    /// </summary>
    public class WreckModule : OrbitObject
    {
    }
}
