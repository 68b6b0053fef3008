namespace SYSALIN.Space
{
    /// <summary>
    /// A structure in space the crew can interact with.
    /// </summary>
    public class InteractableProp : OrbitObject
    {
    }
}
