namespace Client.Utils.Menu
{
    /// <summary>
    /// A condition of the menus; its assembly is the one the type pickers scan.
    /// </summary>
    public abstract class MenuCondition : Condition
    {
    }
}
