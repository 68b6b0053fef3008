using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Profile
{
    /// <summary>
    /// One saved section of the local profile as it stands in PlayerPrefs: the section's fields as
    /// JSON, or a plain list of entries (ids) for the item collections.
    /// </summary>
    [Serializable]
    public class SaveDataAsset
    {
        public string json;
        public List<string> data = new List<string>();

        /// <summary>
        /// Writes the saved fields over the target's; a section saved as a list, or not saved at
        /// all, leaves the target as it is.
        /// </summary>
        public void Populate(object target)
        {
            if (!string.IsNullOrEmpty(json) && target != null)
                JsonUtility.FromJsonOverwrite(json, target);
        }
    }
}
