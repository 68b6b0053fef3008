namespace SYSALIN.Space
{
    /// <summary>
    /// A loose item in space that can be picked up and carried.
    /// </summary>
    public class InteractableCarryProp : OrbitObject
    {
    }
}
