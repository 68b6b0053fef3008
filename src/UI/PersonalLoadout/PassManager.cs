using System;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// Opens the pass (the log book) and tells its screen where it was opened from.
  /// </summary>
  public class PassManager
  {
    private static PassManager _instance;

    public static PassManager Instance
    {
      get => _instance ??= new PassManager();
      set => _instance = value;
    }

    public const string PersonalLoadoutSource = "PersonalLoadout";

    public bool IsOpen { get; private set; }

    /// <summary>
    /// The screen the pass was last opened from.
    /// </summary>
    public string OpenedFrom { get; private set; }

    public event Action<string> PassOpened;

    public void OpenPass(string source)
    {
      IsOpen = true;
      OpenedFrom = source;
      PassOpened?.Invoke(source);
    }

    public void OpenPassFromPersonalLoadout()
    {
      OpenPass(PersonalLoadoutSource);
    }
  }
}
