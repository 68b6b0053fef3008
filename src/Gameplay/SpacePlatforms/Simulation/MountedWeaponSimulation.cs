using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Simulates a mounted weapon on its platform; switched off on a platform's simulation copy.
    /// </summary>
    public class MountedWeaponSimulation : MonoBehaviour
    {
    }
}
