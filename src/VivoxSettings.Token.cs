public partial class VivoxSettings
{
    /// <summary>
    /// A token handed out by the server for development builds; used in place of signing one with TokenKey.
    /// </summary>
    public string serverToken;
}
