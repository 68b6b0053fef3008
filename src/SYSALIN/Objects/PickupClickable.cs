using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The object players click to use a pickup; its network view runs the pickup's actions.
    /// </summary>
    public class PickupClickable
    {
        public GameObject Ref;
    }
}
