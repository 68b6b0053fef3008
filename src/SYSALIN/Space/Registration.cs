using System.Collections.Generic;
using SYSALIN.Client.Utils;
using UnityEngine;

namespace SYSALIN.Space
{
    /// <summary>
    /// The scenario references a spawned object is filed under, kept on the object so that a
    /// respawned copy can be filed under the same ones.
    /// </summary>
    public class Registration : MonoBehaviour
    {
        public List<CsObjectReference> scenarioObjectReferences = new List<CsObjectReference>();

        public List<CsObjectReference> GetScenarioObjectReferences()
        {
            return scenarioObjectReferences;
        }

        public void SetScenarioObjectReferences(List<CsObjectReference> references)
        {
            scenarioObjectReferences = references != null ? new List<CsObjectReference>(references) : new List<CsObjectReference>();
        }
    }
}
