/*
 * Takes a LightEvent; the controller interface registers such receivers per room.
 */
namespace SYSALIN.Client.Ship.Hull
{
    public interface ILightSourceReceiver
    {
        void OnLightEvent(LightEvent @event);
    }
}
