namespace SYSALIN.Objects
{
    /// <summary>
    /// A ship that takes damage and keeps a log of it for its crew.
    /// </summary>
    public interface DamageableShipObject
    {
        void AddMessageToShipLog(string message);
    }
}
