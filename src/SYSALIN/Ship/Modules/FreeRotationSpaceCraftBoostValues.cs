/*
 * Serializable boost settings for a free-rotation spacecraft; they hold only a duration.
 */
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    [System.Serializable]
    public class FreeRotationSpaceCraftBoostValues
    {
        public float duration;
    }
}
