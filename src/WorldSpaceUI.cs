using UnityEngine;

/// <summary>
/// Marks the root of a UI panel placed in the world, such as a terminal or periscope screen.
/// Terminal controls find it among their parents, and the terminal screen moves its transform
/// back to the saved place when the panel is released.
/// </summary>
public class WorldSpaceUI : MonoBehaviour
{
}
