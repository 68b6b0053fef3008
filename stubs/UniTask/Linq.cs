// Stand-in for UniTask (Cysharp.Threading.Tasks.Linq): src imports the namespace and calls none of its operators.
namespace Cysharp.Threading.Tasks.Linq
{
    /// <summary>
    /// The async enumerable factory; empty until a caller needs an operator.
    /// </summary>
    public static class UniTaskAsyncEnumerable
    {
    }
}
