namespace SYSALIN.Space
{
    /// <summary>
    /// What the crew's drone view warns of: nothing, a weak signal, or a lost picture.
    /// </summary>
    public enum DroneDisplayWarningState
    {
        None,
        Warning,
        Critical
    }
}
