using UnityEngine;

namespace SYSALIN.UI.MainMenu
{
    /// <summary>
    /// Holds which part of the game the music follows; the menu and game scenes set it as they
    /// come up.
    /// </summary>
    public class CGOnwards_MusicHandler : MonoBehaviour
    {
        public enum AudioState
        {
            None,
            MainMenu,
        }

        public static CGOnwards_MusicHandler Instance { get; private set; }

        public AudioState CurrentAudioState { get; private set; }

        public void Awake()
        {
            Instance = this;
        }

        public void OnDestroy()
        {
            if (Instance == this)
                Instance = null;
        }

        public void SetAudioState(AudioState state)
        {
            CurrentAudioState = state;
        }
    }
}
