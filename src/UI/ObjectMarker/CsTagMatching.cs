namespace Gameplay.Tags
{
    /// <summary>
    /// Tag lists asked whether one of their tags has a given name.
    /// </summary>
    public static class CsTagMatching
    {
        public static bool Matches(this CsTag[] tags, string tagName)
        {
            if (tags == null)
                return false;

            foreach (CsTag tag in tags)
            {
                if (tag != null && tag.Name == tagName)
                    return true;
            }

            return false;
        }
    }
}
