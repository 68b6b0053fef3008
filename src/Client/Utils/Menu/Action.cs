namespace Client.Utils.Menu
{
    /// <summary>
    /// Base of the actions that the editor's pickers list (TypeHelper.GetActionTypes).
    /// </summary>
    public abstract class Action
    {
    }
}
