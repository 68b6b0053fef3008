
/*
 * A modifier source that can also supply header and description text.
 */
namespace Gameplay.Utilities
{
    public interface IDescriptiveModifierSource : IModifierSource
    {
        public string GetHeader(); 
        public string GetDescription(); 
    }
}
