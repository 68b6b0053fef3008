using UnityEngine;

/// <summary>
/// Root component of the in-game HUD canvas; the HUD elements (the mission list among them) are
/// found among its children.
/// </summary>
public class Canvas_HUD : MonoBehaviour
{
}
