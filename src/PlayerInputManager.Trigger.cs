using System;

/// <summary>
/// What the player's input is doing now, as the build sockets ask for it.
/// </summary>
public enum PlayerInputTrigger
{
    None,
    /// <summary>
    /// The radial menu is held open.
    /// </summary>
    Radial,
}

public partial class PlayerInputManager
{
    private PlayerInputTrigger _currentTrigger;

    public static PlayerInputManager Instance { get; } = new PlayerInputManager();

    /// <summary>
    /// Raised with the new trigger when it changes.
    /// </summary>
    public event Action<PlayerInputTrigger> OnTriggerChanged;

    public PlayerInputTrigger CurrentTrigger
    {
        get => _currentTrigger;
        set
        {
            if (_currentTrigger == value)
            {
                return;
            }

            _currentTrigger = value;
            OnTriggerChanged?.Invoke(value);
        }
    }
}
