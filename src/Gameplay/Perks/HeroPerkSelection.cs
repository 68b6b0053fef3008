/*
 * Byte-backed hero perk choice; None is zero, the default value.
 */
namespace Gameplay.Perks
{
    public enum HeroPerkSelection : byte
    {
        None,
        This,
        Other,
        Hawk,
        Pierce
    }
}
