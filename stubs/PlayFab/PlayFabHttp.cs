// Stand-in for the PlayFab SDK (PlayFab.Internal): the HTTP layer's switch for timing out calls while the app is out of focus.
namespace PlayFab.Internal
{
    /// <summary>
    /// Keeps the focus-timeout switch as set; the local account answers every call without HTTP.
    /// </summary>
    public static class PlayFabHttp
    {
        public static bool enableFocusTimeout;
    }
}
