using UnityEngine;
using UnityEngine.Localization.Components;

namespace UI.Ping
{
    /// <summary>
    /// Put on a pingable object to name its pings: LocStringEvent holds the localized name.
    /// </summary>
    public class PingLocalization : MonoBehaviour
    {
        public LocalizeStringEvent LocStringEvent;
    }
}
