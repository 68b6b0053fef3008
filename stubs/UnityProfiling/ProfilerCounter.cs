// Stand-in for Unity's profiler counters (Unity.Profiling): categories, units and counters; there is no profiler to receive samples.
namespace Unity.Profiling
{
    /// <summary>
    /// A profiler category by name.
    /// </summary>
    public readonly struct ProfilerCategory
    {
        public ProfilerCategory(string categoryName)
        {
            Name = categoryName;
        }

        public string Name { get; }

        public static ProfilerCategory Scripts => new ProfilerCategory("Scripts");

        public static ProfilerCategory Network => new ProfilerCategory("Network");

        public override string ToString()
        {
            return Name;
        }
    }

    public enum ProfilerMarkerDataUnit : byte
    {
        Undefined = 0,
        TimeNanoseconds = 1,
        Bytes = 2,
        Count = 3,
        Percent = 4,
        FrequencyHz = 5
    }

    /// <summary>
    /// A named counter that code samples each frame; with no profiler attached a sample goes nowhere.
    /// </summary>
    public readonly struct ProfilerCounter<T> where T : unmanaged
    {
        public ProfilerCounter(ProfilerCategory category, string name, ProfilerMarkerDataUnit dataUnit)
        {
            Category = category;
            Name = name;
            DataUnit = dataUnit;
        }

        public ProfilerCategory Category { get; }

        public string Name { get; }

        public ProfilerMarkerDataUnit DataUnit { get; }

        public void Sample(T value)
        {
        }
    }
}
