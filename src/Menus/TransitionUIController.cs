using System.Collections.Generic;

/// <summary>
/// The navigation history: the targets shown through NavigationManager and not yet left, oldest
/// first.
/// </summary>
public class TransitionUIController
{
    private readonly List<NavType> _history = new List<NavType>();

    public NavType? Last => _history.Count == 0 ? (NavType?)null : _history[_history.Count - 1];

    public bool HasNavigatedTo(NavType target) => _history.Contains(target);

    public void Entered(NavType target)
    {
        _history.Remove(target);
        _history.Add(target);
    }

    public void Left(NavType target) => _history.Remove(target);
}
