using SYSALIN.Client.Player.Interactions;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// The tooltip of a category's random option: a random unlocked item is worn each match.
  /// </summary>
  public class RandomLoadoutTooltipViewModel : ContextInfoViewModel
  {
    public RandomLoadoutTooltipViewModel()
    {
      Header = "Random";
      Body = "A random unlocked item is picked for each match.";
    }
  }
}
