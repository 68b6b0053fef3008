using System;

/// <summary>
/// The local player's side of the client: for now the HUD settings the player chose, which tell
/// their listeners when they change.
/// </summary>
public partial class LocalPlayerManager
{
    /// <summary>
    /// HUD settings of the local player; setting a value that differs raises its event.
    /// </summary>
    public class PlayerSettings
    {
        public bool _firstPersonFullHUD;
        public bool _leftHandedPilot;

        public event Action onFirstPersonFullHUDChanged;
        public event Action onLeftHandedPilotChanged;

        public bool FirstPersonFullHUD
        {
            get => _firstPersonFullHUD;
            set
            {
                if (_firstPersonFullHUD == value)
                    return;
                _firstPersonFullHUD = value;
                onFirstPersonFullHUDChanged?.Invoke();
            }
        }

        public bool LeftHandedPilot
        {
            get => _leftHandedPilot;
            set
            {
                if (_leftHandedPilot == value)
                    return;
                _leftHandedPilot = value;
                onLeftHandedPilotChanged?.Invoke();
            }
        }
    }

    public static readonly PlayerSettings LocalPlayerSettings = new PlayerSettings();
}
