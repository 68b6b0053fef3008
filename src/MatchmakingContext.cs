using System;
using System.Threading.Tasks;

/// <summary>
/// What matchmaking keeps about the platform accounts it meets: whether the local account may see
/// each one's user-generated content (names, chat). There is no platform service here, so the
/// answer is the one set for that account, and granted where none was set.
/// </summary>
public class MatchmakingContext
{
    private readonly System.Collections.Generic.Dictionary<string, bool> _ugcPrivileges =
        new System.Collections.Generic.Dictionary<string, bool>();

    /// <summary>
    /// Records whether the local account may see the given account's content.
    /// </summary>
    public void SetUgcPrivilege(string guid, bool granted)
    {
        _ugcPrivileges[guid ?? string.Empty] = granted;
    }

    /// <summary>
    /// Hands the privilege for the given account to the callback as a finished task.
    /// </summary>
    public void GetUgcPrivilege(string guid, Action<Task<bool>> callback)
    {
        bool granted = !_ugcPrivileges.TryGetValue(guid ?? string.Empty, out var value) || value;
        callback?.Invoke(Task.FromResult(granted));
    }
}
