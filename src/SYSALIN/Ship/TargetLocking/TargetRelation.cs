namespace SYSALIN.Ship.TargetLocking
{
    /// <summary>
    /// How a locked target stands towards the ship locking on to it.
    /// </summary>
    public readonly struct TargetRelation
    {
        public readonly RelationType Type;

        public TargetRelation(RelationType type)
        {
            Type = type;
        }
    }
}
