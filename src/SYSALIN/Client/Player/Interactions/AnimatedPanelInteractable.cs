using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    /// <summary>
    /// An interactable animated panel; it also supplies the HUD prefabs of the local first-person
    /// camera.
    /// </summary>
    public class AnimatedPanelInteractable : MonoBehaviour
    {
        [SerializeField] public GameObject[] fcameraPrefabs = new GameObject[0];
    }
}
