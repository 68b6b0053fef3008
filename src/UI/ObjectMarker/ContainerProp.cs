namespace SYSALIN.Space
{
    /// <summary>
    /// A container floating in space that can be opened.
    /// </summary>
    public class ContainerProp : OrbitObject
    {
    }
}
