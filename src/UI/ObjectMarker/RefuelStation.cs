namespace SYSALIN.Space
{
    /// <summary>
    /// A station where ships take on fuel.
    /// </summary>
    public class RefuelStation : OrbitObject
    {
    }
}
