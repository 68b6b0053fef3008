using System;
using UI.PersonalLoadout;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's character as its controls see it: the close-ups of the personal loadout
    /// terminal and the assets it wears.
    /// </summary>
    public class PlayerCharacterControls
    {
        public readonly CharacterControllerAssets ControllerAssets = new CharacterControllerAssets();

        /// <summary>
        /// Raised with what the personal loadout terminal focuses on when it closes up.
        /// </summary>
        public event Action<FocusCategoryInfo> OnPersonalLoadoutTerminalCloseUp;

        public void PersonalLoadoutTerminalCloseUp(FocusCategoryInfo focusCategoryInfo)
        {
            OnPersonalLoadoutTerminalCloseUp?.Invoke(focusCategoryInfo);
        }
    }
}
