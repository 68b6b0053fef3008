namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// A mission's id as its data asset gives it.
    /// </summary>
    public class MissionGuid
    {
        public readonly string guidValue;

        public MissionGuid(string guidValue)
        {
            this.guidValue = guidValue;
        }

        public override string ToString() => guidValue;
    }
}
