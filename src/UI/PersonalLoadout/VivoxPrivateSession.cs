using System;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The player's private voice session; raises Muted when its muted state changes.
  /// </summary>
  public class VivoxPrivateSession
  {
    private bool _isMuted;

    public event Action<bool> Muted;

    public bool IsMuted
    {
      get => _isMuted;
      set
      {
        if (_isMuted == value)
        {
          return;
        }
        _isMuted = value;
        Muted?.Invoke(value);
      }
    }
  }
}
