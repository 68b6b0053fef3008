/*
 * On Start, copies the focus timeout setting from the assigned PlayFab shared settings to
 * PlayFabHttp. Without settings it changes nothing.
 */
using UnityEngine;
using PlayFab;
using PlayFab.Internal;

public class PlayFabFocusTimeToggle : MonoBehaviour
{
    [SerializeField] public PlayFabSharedSettings PlayFabSharedSettings = null;

    public void Start()
    {
        if (PlayFabSharedSettings != null)
        {
            PlayFabHttp.enableFocusTimeout = PlayFabSharedSettings.PlayFabApiFocusTimeout;
        }
    }
}
