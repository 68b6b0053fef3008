namespace Gameplay
{
    /// <summary>
    /// A controller that shares its control events with the other clients.
    /// </summary>
    public interface IControlSync
    {
        void SendControlEvent(string eventName, Photon.Realtime.Player sender);
    }
}
