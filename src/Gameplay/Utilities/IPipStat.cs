/*
 * Returns the pip stat by reference so callers change it in place; Init prepares it.
 */
namespace Gameplay.Utilities
{
    public interface IPipStat
    {
        ref ModifiableInt PipStat { get; }
        void Init();
    }
}
