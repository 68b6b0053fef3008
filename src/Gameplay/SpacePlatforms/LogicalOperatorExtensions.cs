/*
 * Combines two bools by the operator: OR; XOR, which is true only when they differ, so true and
 * true give false; and AND, which also covers any other value.
 */
namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Applies a LogicalOperator to two bools.
    /// </summary>
    public static class LogicalOperatorExtensions
    {
        public static bool Eval(this LogicalOperator op, bool a, bool b)
        {
            switch (op)
            {
                case LogicalOperator.OR:
                    return a || b;
                case LogicalOperator.XOR:
                    return a != b;
                default:
                    return a && b;
            }
        }
    }
}
