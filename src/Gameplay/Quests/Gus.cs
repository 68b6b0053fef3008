namespace Gameplay.Quests
{
    /// <summary>
    /// The seed that a quest's generation runs from, when it is set for the quest rather than taken
    /// from the session.
    /// </summary>
    public class Gus
    {
        private Gus(int seed)
        {
            Seed = seed;
        }

        public int Seed { get; }

        public static Gus Create(int seed)
        {
            return new Gus(seed);
        }
    }
}
