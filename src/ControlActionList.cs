using System.Collections.Generic;

/// <summary>
/// The game's input actions by name, with how their key hints are written.
/// </summary>
public static class ControlActionList
{
    public static readonly ActionTable Actions = new ActionTable();

    /// <summary>
    /// The actions by name; an unknown name gives null.
    /// </summary>
    public class ActionTable
    {
        private readonly Dictionary<string, ActionAssetReference> _actions = new Dictionary<string, ActionAssetReference>();

        public ActionAssetReference this[string name]
        {
            get => name != null && _actions.TryGetValue(name, out var action) ? action : null;
            set => _actions[name] = value;
        }
    }
}
