/*
 * Something on a space platform that can be switched on and off.
 */
namespace Gameplay.SpacePlatforms
{
    public interface ISpacePlatformPoweredObject
    {
        void PowerOn();
        void PowerOff();
    }
}
