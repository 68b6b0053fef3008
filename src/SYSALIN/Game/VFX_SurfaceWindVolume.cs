using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Game
{
    /// <summary>
    /// A volume of surface wind; every volume's strength goes back to its start when the player
    /// moves between space and a surface.
    /// </summary>
    public class VFX_SurfaceWindVolume : MonoBehaviour
    {
        public static readonly List<VFX_SurfaceWindVolume> Volumes = new List<VFX_SurfaceWindVolume>();

        public float startStrength = 1f;
        public float strength = 1f;

        public void OnEnable()
        {
            Volumes.Add(this);
        }

        public void OnDisable()
        {
            Volumes.Remove(this);
        }

        public static void ResetAllVolumes()
        {
            foreach (var volume in Volumes)
            {
                volume.strength = volume.startStrength;
            }
        }
    }
}
