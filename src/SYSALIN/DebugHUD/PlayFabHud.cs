using UnityEngine;

namespace plg.DebugHUD.PlayFab
{
    /// <summary>
    /// The debug HUD panel about the PlayFab session; the debug HUD page switches it on and off.
    /// </summary>
    public class PlayFabHud : MonoBehaviour
    {
    }
}
