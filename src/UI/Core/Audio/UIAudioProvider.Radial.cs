/*
 * Plays the radial menu's open and close sounds as one-shot Click sounds, told apart by their
 * event name.
 */
namespace UI.Core.Audio
{
    public partial class UIAudioProvider
    {
        public const string RADIAL_MENU_OPEN = "radial-menu-open";
        public const string RADIAL_MENU_CLOSE = "radial-menu-close";

        public void PlayRadialMenuOpen()
        {
            PlayOneShot(UIAudioEventRef.ESoundType.Click, RADIAL_MENU_OPEN);
        }

        public void PlayRadialMenuClose()
        {
            PlayOneShot(UIAudioEventRef.ESoundType.Click, RADIAL_MENU_CLOSE);
        }
    }
}
