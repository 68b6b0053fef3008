using System;

public partial class UIManager
{
    /// <summary>
    /// Raised with the id of each UI sound the HUD asks for.
    /// </summary>
    public event Action<int> AudioRequested;

    /// <summary>
    /// Takes every reward pop-up off the HUD.
    /// </summary>
    public void ClearRewards()
    {
        LocalPlayerHUDController.ClearRewardContainers();
    }

    /// <summary>
    /// Asks for the UI sound with this id.
    /// </summary>
    public void PlayAudio(int audioId)
    {
        AudioRequested?.Invoke(audioId);
    }
}
