namespace SYSALIN.Ship.Modules.Weapons
{
    /// <summary>
    /// The game's shared data; its loot implementation data says which factions are hostile.
    /// </summary>
    public class Library
    {
        public static Library instance = new Library();

        public LootImplementationData LootImplementationData = new LootImplementationData();
    }
}
