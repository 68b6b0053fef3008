// Stand-in for the PlayFab SDK (PlayFab): the title's settings asset.
using UnityEngine;

namespace PlayFab
{
    /// <summary>
    /// The settings asset that names the title; values are kept as set.
    /// </summary>
    public class PlayFabSharedSettings : ScriptableObject
    {
        public string TitleId;
        public bool PlayFabApiFocusTimeout;
    }
}
