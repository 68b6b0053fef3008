namespace SYSALIN.Space
{
    /// <summary>
    /// The wreck a destroyed player ship leaves behind.
    /// </summary>
    public class EjectedSpaceCraftwreck : OrbitObject
    {
    }
}
