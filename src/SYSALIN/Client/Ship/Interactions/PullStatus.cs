namespace SYSALIN.Client.Ship.Interactions
{
    /// <summary>
    /// Where a pull lever stands: pushed in, being pulled, or pulled out.
    /// </summary>
    public enum PullStatus
    {
        In,
        Pulling,
        Out
    }
}
