/*
 * Ways to combine boolean conditions: AND, OR, or XOR.
 */
namespace Gameplay.SpacePlatforms
{
    public enum LogicalOperator
    {
        AND, OR, XOR
    }
}
