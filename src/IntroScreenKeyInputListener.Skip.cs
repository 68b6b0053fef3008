using SYSALIN.Input;
using UnityEngine;
using UnityEngine.InputSystem;

public partial class IntroScreenKeyInputListener
{
    /// <summary>
    /// The action map of the intro screen, which holds the "SkipKey" action.
    /// </summary>
    [SerializeField] public InputActionMap initInputActionMap;

    /// <summary>
    /// Ends the intro at once, as if its video had played to the end.
    /// </summary>
    public void SkipIntro()
    {
        var intro = FindObjectOfType<IntroScreenAnimator>();
        if (intro)
        {
            intro.VideoPlaybackComplete();
        }
    }
}
