/*
 * Holds a sun light, a back light and a parent Transform for lighting, all set in the inspector.
 */
using UnityEngine;

public partial class PlanetLightProvider : MonoBehaviour
{
    [SerializeField] public Light sunlight;
    [SerializeField] public Light backlight;

    [SerializeField] public Transform lightingParent;
}
