// Stand-in for DOTween's UI module (DG.Tweening.DOTweenModuleUI): shortcut tweens on uGUI objects.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>Tweens made straight on uGUI objects; each has the object as its target.</summary>
    public static class DOTweenModuleUI
    {
        public static TweenerCore<float, float, FloatOptions> DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).Targeted(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, endValue, duration).Targeted(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.To(() => target.color, x => target.color = x, ShortcutExtensions.WithAlpha(target.color, endValue), duration).Alpha(() => target.color, endValue).Targeted(target);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOColor(this Image target, Color endValue, float duration)
        {
            return ((Graphic)target).DOColor(endValue, duration);
        }

        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            return ((Graphic)target).DOFade(endValue, duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOFillAmount(this Image target, float endValue, float duration)
        {
            endValue = endValue > 1f ? 1f : endValue < 0f ? 0f : endValue;
            return DOTween.To(() => target.fillAmount, x => target.fillAmount = x, endValue, duration).Targeted(target);
        }

        /// <summary>
        /// The snapping flag is ignored in this stub, unlike DOTween, which rounds the tweened
        /// values to whole numbers.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration).Targeted(target);
        }

        /// <summary>
        /// Here too, snapping is ignored, unlike in DOTween.
        /// </summary>
        public static TweenerCore<Vector2, Vector2, VectorOptions> DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.sizeDelta, x => target.sizeDelta = x, endValue, duration).Targeted(target);
        }
    }
}
