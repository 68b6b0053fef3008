/*
 * Switches the shared music handler to the main menu state each time this object is enabled, and
 * does nothing when no handler instance exists.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.UI.MainMenu
{
    using AudioState = CGOnwards_MusicHandler.AudioState;

    public class MainMenuMusicTrigger : MonoBehaviour
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            var cgo_musicHandlerInstance = CGOnwards_MusicHandler.Instance;
            if (cgo_musicHandlerInstance == null)
            {
                return;
            }

            cgo_musicHandlerInstance.SetAudioState(AudioState.MainMenu);
        }
    }
}
