using System;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// Settings the screens follow as they change: whether animations play.
  /// </summary>
  public class GameDataSettings
  {
    private bool _anims = true;

    public event Action<bool> OnAnimsChanged;

    public bool Anims
    {
      get => _anims;
      set
      {
        if (_anims == value)
        {
          return;
        }
        _anims = value;
        OnAnimsChanged?.Invoke(value);
      }
    }
  }
}
