namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// One mission of a container, by its id.
    /// </summary>
    public class MissionContainerEntry
    {
        public readonly int Id;
        private readonly object _target;

        public MissionContainerEntry(int id, object target)
        {
            Id = id;
            _target = target;
        }

        /// <summary>
        /// The held mission as T, or null if it is not one.
        /// </summary>
        public T Reference<T>() where T : class => _target as T;
    }
}
