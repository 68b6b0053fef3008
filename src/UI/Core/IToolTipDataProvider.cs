/*
 * Supplies tooltip data of type T.
 */
namespace UI.Core
{
    public interface IToolTipDataProvider<T>
    {
        T TooltipData { get; }
    }
}
