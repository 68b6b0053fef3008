namespace SYSALIN.Space
{
    /// <summary>
    /// Sent on an object (through the event handler, under this type's name) when it is destroyed.
    /// </summary>
    public class DestroyedEvent
    {
        public OrbitObject Object;
    }
}
