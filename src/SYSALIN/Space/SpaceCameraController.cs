using Gameplay.SpacePlatforms;

namespace SYSALIN.Space
{
    /// <summary>
    /// The space camera's state: the character it follows and whether it is moving between
    /// characters.
    /// </summary>
    public class SpaceCameraController
    {
        public ISimulatedCharacter SimulatedCharacter;
        public bool Transitioning;
    }
}
