namespace SYSALIN.Ship.Scanning
{
    /// <summary>
    /// A modifier as a ship part's own emission: set in one call, and tagged with the kind of
    /// craft it makes the ship read as.
    /// </summary>
    public partial class SignatureModifier
    {
        public SpacecraftType SpacecraftType;

        /// <summary>
        /// Sets the emission: <paramref name="amount"/> while <paramref name="active"/>, else 0;
        /// a modifier that is not <paramref name="timed"/> never expires.
        /// </summary>
        public void SetSignatureMod(bool timed, bool active, float amount, SpacecraftType spacecraftType)
        {
            if (timed == false)
            {
                TimeToLive = null;
            }
            Amount = active ? amount : 0f;
            SpacecraftType = spacecraftType;
        }

        public void SetSpacecraftType(SpacecraftType spacecraftType)
        {
            SpacecraftType = spacecraftType;
        }
    }
}
