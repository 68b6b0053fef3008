/*
 * Asset categories; Hidden comes first, so it is the default value.
 */
namespace ResourceAssets
{
    public enum ECategory
    {
        Hidden, Weapons, Defense, Support
    }
}
