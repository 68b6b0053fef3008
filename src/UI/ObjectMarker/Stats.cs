using System.Collections.Generic;
using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// On an orbit object: extra numbers its marker reads, such as an ability's channel time.
    /// </summary>
    public class Stats : MonoBehaviour
    {
        public enum AdditionalValue
        {
            AbilityChannelTimeMS,
            AbilityDirectionInverted
        }

        public Dictionary<AdditionalValue, float> AdditionalValues = new Dictionary<AdditionalValue, float>();
    }
}
