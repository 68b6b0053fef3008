namespace Gameplay.Carryables
{
    /// <summary>
    /// The factions a bundle can be made unusable for, as values of the faction dropdown.
    /// </summary>
    public static class UnusableBundleComponent
    {
        public const int Player = (int)FactionEnum.Player;
        public const int Enemy = (int)FactionEnum.Pirate;
    }
}
