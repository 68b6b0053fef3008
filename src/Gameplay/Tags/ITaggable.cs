/*
 * Anything that carries an array of tags.
 */
namespace Gameplay.Tags
{
    public interface ITaggable
    {
        CsTag[] CsTags { get; }
    }
}
