using DG.Tweening;
using UnityEngine;

/// <summary>
/// Simple component for offsetting a RectTransform anchorPosition in a UI.
/// </summary>
public class TweenOnEnable : MonoBehaviour
{
    [SerializeField]
    public bool delayRelativeToChildPosition;

    [SerializeField]
    public RectTransform rectTransform;

    [SerializeField]
    public CanvasGroup canvasGroup;

    [SerializeField]
    public float startDelay;

    /// <summary>
    /// Extra delay per sibling position; with 0.1 seconds, the third sibling waits 0.2 seconds
    /// more.
    /// </summary>
    [SerializeField]
    public float siblingDelay;

    [SerializeField]
    public float duration;

    [SerializeField]
    public Vector2 movement;

    /// <summary>
    /// Anchor position the tween returns to.
    /// </summary>
    public Vector2 _defaultAnchorPosition;
}
