using SYSALIN.Network;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Channels of the object markers. Relocalize is published with the new locale whenever the
    /// selected locale changes, so markers holding their own text can set it again.
    /// </summary>
    public static class ObjectMarkerConst
    {
        public static readonly Channel<Locale> Relocalize = new Channel<Locale>();

        static ObjectMarkerConst()
        {
            LocalizationSettings.SelectedLocaleChanged += locale => Relocalize.Publish(locale);
        }
    }
}
