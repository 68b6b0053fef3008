namespace Client
{
    /// <summary>
    /// Names the client code sends over the network.
    /// </summary>
    public static class Constants
    {
        /// <summary>The RPC that runs an interactable's action on the receiving side.</summary>
        public const string ExecRpcName = "Exec";
    }
}
