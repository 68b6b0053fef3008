namespace SYSALIN.Client.Utils
{
    /// <summary>
    /// Promoting a candidate object to this reference's match.
    /// </summary>
    public partial class CsObjectReference
    {
        /// <summary>
        /// Hands the candidate back when this reference matches it (see Matches), else null.
        /// </summary>
        public AbstractCloneStarObject TryPromoteObject(AbstractCloneStarObject candidate)
        {
            return candidate != null && Matches(candidate) ? candidate : null;
        }
    }
}
