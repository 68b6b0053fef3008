using UnityEngine;

/// <summary>
/// The lobby's "press to start" prompt.
/// </summary>
public class PressToStartController : MonoBehaviour
{
}
