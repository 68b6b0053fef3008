/*
 * Factions with explicit values; Neutral is zero, so an unset field reads Neutral.
 */
namespace Gameplay.Damage
{
    public enum SpaceCraftFaction
    {
        Metem = 1,
        Hollow = 3,
        Remnant = 2,
        Neutral = 0
    }
}
