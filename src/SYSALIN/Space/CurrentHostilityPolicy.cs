namespace SYSALIN.Space
{
    /// <summary>
    /// The rule in force for who is hostile to whom: a craft is hostile to what it has marked as
    /// hostile, and to objects of factions it may target.
    /// </summary>
    public static class CurrentHostilityPolicy
    {
        public static bool IsHostile(SpaceCraft self, OrbitObject target)
        {
            if (self == null || target == null || target == self) return false;
            return self._hostiles.Contains(target) || self.CanTarget(target);
        }
    }
}
