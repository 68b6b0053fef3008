using UnityEngine;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Describes an upgrade module; its icon is drawn on the marker of the part that holds it.
    /// </summary>
    public class UpgradeModuleData : ScriptableObject
    {
        public Sprite Icon;
    }
}
