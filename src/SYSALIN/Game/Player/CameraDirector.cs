using System.Collections.Generic;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Plays the player's camera cinematics by name and keeps which played.
    /// </summary>
    public class CameraDirector
    {
        public string CurrentCinematic;
        public readonly List<string> Played = new List<string>();

        public void PlayCinematic(string cinematic)
        {
            CurrentCinematic = cinematic;
            Played.Add(cinematic);
        }

        public void StopCinematic()
        {
            CurrentCinematic = null;
        }
    }
}
