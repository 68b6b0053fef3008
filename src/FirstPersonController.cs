using UnityEngine;

/// <summary>
/// Marks a character that is played in first person; it is enabled while the first-person view is
/// in use.
/// </summary>
public class FirstPersonController : MonoBehaviour
{
}
