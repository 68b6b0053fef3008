namespace Client.Utils.Menu
{
    /// <summary>
    /// Base of the conditions that the editor's pickers list (TypeHelper.GetConditionTypes).
    /// </summary>
    public abstract class Condition
    {
    }
}
