namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// How a context info is shown: greyed out when it does not apply now, plain otherwise.
    /// </summary>
    public enum EContextInfoState
    {
        Active,
        Inactive
    }
}
