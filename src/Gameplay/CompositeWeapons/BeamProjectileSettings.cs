using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    /// <summary>
    /// How a beam weapon's beam looks.
    /// </summary>
    public class BeamProjectileSettings : MonoBehaviour
    {
        public float Width = 0.1f;
    }
}
