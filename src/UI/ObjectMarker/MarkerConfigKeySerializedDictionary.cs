using System;
using SYSALIN.Ship;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Per marker config key, the value a MarkerVisibility override puts in place of the default.
    /// </summary>
    [Serializable]
    public class MarkerConfigKeySerializedDictionary : DictionarySerializable<MarkerVisibility.MarkerConfigKey, float>
    {
    }
}
