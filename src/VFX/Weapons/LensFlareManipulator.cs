using UnityEngine;

namespace VFX.Weapons
{
    /// <summary>
    /// The lens flare that a weapon's charge effect drives; the effects keep a reference to it.
    /// </summary>
    public class LensFlareManipulator : MonoBehaviour
    {
    }
}
