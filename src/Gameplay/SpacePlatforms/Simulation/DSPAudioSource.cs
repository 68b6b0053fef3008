using UnityEngine;

namespace SYSALIN.AudioHandler
{
    /// <summary>
    /// A sound source played through the game's audio processing; silenced on a platform's simulation copy.
    /// </summary>
    public class DSPAudioSource : MonoBehaviour
    {
    }
}
