namespace SYSALIN.Space
{
    /// <summary>
    /// Names an object in its space: the space's name and the object's id.
    /// </summary>
    public readonly struct SpaceTag
    {
        public SpaceTag(string spaceName, int guid)
        {
            SpaceName = spaceName ?? string.Empty;
            Guid = guid;
        }

        public string SpaceName { get; }

        public int Guid { get; }

        /// <summary>
        /// A hash of the text that every client and every run computes alike (FNV-1a).
        /// </summary>
        public static int StableHash(string text)
        {
            unchecked
            {
                uint hash = 2166136261;
                foreach (char c in text ?? string.Empty)
                {
                    hash = (hash ^ c) * 16777619;
                }

                return (int)hash;
            }
        }
    }
}
