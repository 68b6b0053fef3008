using System;
using UnityEngine;

/// <summary>
/// The animated panel of a menu screen; Sav plays the screen's secret-key animation, which the
/// tally shows when a chest reward waits.
/// </summary>
public class ScreenAnimationPanel : MonoBehaviour
{
    public ScreenAnimation Sav = new ScreenAnimation();
}

/// <summary>
/// An animation of a screen panel, started by its animator's trigger.
/// </summary>
[Serializable]
public class ScreenAnimation
{
    public const string SECRET_KEY_TRIGGER = "SecretKey";

    public Animator Animator;

    /// <summary>
    /// How often the secret key was triggered.
    /// </summary>
    public int SecretKeyTriggers;

    public void TriggerSecretKey()
    {
        SecretKeyTriggers++;
        if (Animator != null)
            Animator.SetTrigger(SECRET_KEY_TRIGGER);
    }
}
