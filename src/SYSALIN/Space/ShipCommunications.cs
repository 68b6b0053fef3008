namespace SYSALIN.Space
{
    /// <summary>
    /// A ship's communications: whether it can talk to the outside right now.
    /// </summary>
    public class ShipCommunications
    {
        public bool HasCommunication;
    }
}
