using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// The sounds of a power system: the clips played when it powers off, the source that plays
    /// them, and the network prefab spawned for the on/off transition effect.
    /// </summary>
    [System.Serializable]
    public class PowerSystemAudio
    {
        public AudioClip[] SystemPowerOff;
        public AudioSource Source;
        public string TransitionPath;
    }
}
