using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UIElements;

/// <summary>
/// DOTween moves of a UI Toolkit element's transform. An element's transform position is its only
/// position (relative to its layout place), so the local and the plain move tween the same value.
/// </summary>
public static class VisualElementTweenExtensions
{
    public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this ITransform target, float endValue, float duration)
    {
        return DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration);
    }

    public static TweenerCore<float, float, FloatOptions> DOMoveX(this ITransform target, float endValue, float duration)
    {
        return target.DOLocalMoveX(endValue, duration);
    }
}
