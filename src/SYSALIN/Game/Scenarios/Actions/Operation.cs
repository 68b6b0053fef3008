/*
 * How a value is applied: set, add or subtract; Set is default.
 */
namespace SYSALIN.Game.Scenarios.Actions
{
    public enum Operation
    {
        Set,
        Add,
        Subtract,
    }
}
