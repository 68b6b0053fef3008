using UnityEngine;

/// <summary>
/// Plays the first-person hands' animations.
/// </summary>
public class FirstPersonHandsPlayer : MonoBehaviour
{
    public static readonly int InteractHash = Animator.StringToHash("Interact");

    public Animator handsAnimator;

    /// <summary>
    /// Plays the hands' interact animation.
    /// </summary>
    public void TriggerInteract()
    {
        if (handsAnimator != null)
            handsAnimator.SetTrigger(InteractHash);
    }
}
