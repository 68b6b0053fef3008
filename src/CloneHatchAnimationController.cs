using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Hatch open and close are exposed as UnityEvents so that they can be wired in the inspector.
/// </summary>
public class CloneHatchAnimationController : MonoBehaviour
{
    public UnityEvent OnOpenHatch;
    public UnityEvent OnCloseHatch;
}
