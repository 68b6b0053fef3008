namespace Gameplay.Utilities
{
    /// <summary>
    /// The scope a stat change is made in, handed along with the change.
    /// </summary>
    public class StatCollectionScope
    {
        public StatScope Scope;

        public StatCollectionScope(StatScope scope)
        {
            Scope = scope;
        }

        public bool Includes(StatScope scope) => (Scope & scope) != 0;
    }
}
