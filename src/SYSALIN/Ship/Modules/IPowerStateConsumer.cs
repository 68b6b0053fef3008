namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A module part that draws power: the capability a module has when it can be turned on.
    /// </summary>
    public interface IPowerStateConsumer
    {
    }
}
