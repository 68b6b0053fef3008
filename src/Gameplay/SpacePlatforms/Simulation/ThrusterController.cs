using UnityEngine;

namespace Gameplay.SpacePlatforms
{
    /// <summary>
    /// Drives a ship's thruster effects; switched off on a platform's simulation copy.
    /// </summary>
    public class ThrusterController : MonoBehaviour
    {
    }
}
