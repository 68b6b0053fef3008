// Stand-in for DOTween (DG.Tweening): the shortcut tweens on engine objects that the game calls.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Tweens made straight on engine objects; each has the object as its target.</summary>
    public static class ShortcutExtensions
    {
        internal static T Targeted<T>(this T t, object target) where T : Tween
        {
            t.target = target;
            return t;
        }

        internal static TweenerCore<Quaternion, Vector3, QuaternionOptions> EulerTween(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Vector3 endValue, float duration, RotateMode mode, object target)
        {
            TweenerCore<Quaternion, Vector3, QuaternionOptions> t = new TweenerCore<Quaternion, Vector3, QuaternionOptions>(getter, setter, endValue, duration)
            {
                read = q => q.eulerAngles,
                write = v => Quaternion.Euler(v),
                target = target,
            };
            t.plugOptions.rotateMode = mode;
            if (mode == RotateMode.Fast)
            {
                t.adjustEnd = (start, end) => new Vector3(
                    start.x + ShortestAngle(start.x, end.x),
                    start.y + ShortestAngle(start.y, end.y),
                    start.z + ShortestAngle(start.z, end.z));
            }
            else if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                t.isRelative = true;
            }
            return TweenManager.Register(t);
        }

        private static float ShortestAngle(float from, float to)
        {
            float delta = (to - from) % 360f;
            if (delta > 180f)
            {
                delta -= 360f;
            }
            else if (delta < -180f)
            {
                delta += 360f;
            }
            return delta;
        }

        private static Vector3 WithX(Vector3 v, float x)
        {
            return new Vector3(x, v.y, v.z);
        }

        private static Vector3 WithY(Vector3 v, float y)
        {
            return new Vector3(v.x, y, v.z);
        }

        private static Vector3 WithZ(Vector3 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }

        /// <summary>
        /// In this stub, the snapping argument of this and the other move shortcuts below is
        /// ignored, unlike DOTween, which rounds the tweened position values to whole numbers when
        /// it is true.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position, x => target.position = x, endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position.x, x => target.position = WithX(target.position, x), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position.y, y => target.position = WithY(target.position, y), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.position.z, z => target.position = WithZ(target.position, z), endValue, duration).Targeted(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.x, x => target.localPosition = WithX(target.localPosition, x), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.y, y => target.localPosition = WithY(target.localPosition, y), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(() => target.localPosition.z, z => target.localPosition = WithZ(target.localPosition, z), endValue, duration).Targeted(target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return EulerTween(() => target.rotation, x => target.rotation = x, endValue, duration, mode, target);
        }

        public static TweenerCore<Quaternion, Vector3, QuaternionOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return EulerTween(() => target.localRotation, x => target.localRotation = x, endValue, duration, mode, target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<Quaternion, Quaternion, NoOptions>(() => target.rotation, x => target.rotation = x, endValue, duration)).Targeted(target);
        }

        public static TweenerCore<Quaternion, Quaternion, NoOptions> DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
        {
            return TweenManager.Register(new TweenerCore<Quaternion, Quaternion, NoOptions>(() => target.localRotation, x => target.localRotation = x, endValue, duration)).Targeted(target);
        }

        /// <summary>Turns the transform to face a point; AxisConstraint.Y turns it about its Y axis only.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration, AxisConstraint axisConstraint = AxisConstraint.None, Vector3? up = null)
        {
            TweenerCore<Quaternion, Quaternion, NoOptions> t = new TweenerCore<Quaternion, Quaternion, NoOptions>(() => target.rotation, x => target.rotation = x, Quaternion.identity, duration)
            {
                target = target,
            };
            t.adjustEnd = (start, end) =>
            {
                Vector3 direction = towards - target.position;
                switch (axisConstraint)
                {
                    case AxisConstraint.X:
                        direction.x = 0f;
                        break;
                    case AxisConstraint.Y:
                        direction.y = 0f;
                        break;
                    case AxisConstraint.Z:
                        direction.z = 0f;
                        break;
                }
                return direction.sqrMagnitude > 0f ? Quaternion.LookRotation(direction, up ?? Vector3.up) : start;
            };
            return TweenManager.Register(t);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).Targeted(target);
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static TweenerCore<float, float, FloatOptions> DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.x, x => target.localScale = WithX(target.localScale, x), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.y, y => target.localScale = WithY(target.localScale, y), endValue, duration).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOScaleZ(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale.z, z => target.localScale = WithZ(target.localScale, z), endValue, duration).Targeted(target);
        }

        /// <summary>Swings the scale by punch and back to where it was.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOTween.Punch(() => target.localScale, x => target.localScale = x, punch, duration, vibrato, elasticity).Targeted(target);
        }

        /// <summary>Swings the local position by punch and back to where it was.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            // In this stub, snapping is ignored, unlike DOTween, which rounds the punched position
            // values to whole numbers when it is true.
            return DOTween.Punch(() => target.localPosition, x => target.localPosition = x, punch, duration, vibrato, elasticity).Targeted(target);
        }

        public static TweenerCore<float, float, FloatOptions> DOIntensity(this Light target, float endValue, float duration)
        {
            return DOTween.To(() => target.intensity, x => target.intensity = x, endValue, duration).Targeted(target);
        }

        internal static Color WithAlpha(Color c, float alpha)
        {
            return new Color(c.r, c.g, c.b, alpha);
        }

        /// <summary>Makes a color tween change only alpha: the colour channels follow the target as it is at start.</summary>
        internal static TweenerCore<Color, Color, ColorOptions> Alpha(this TweenerCore<Color, Color, ColorOptions> t, DOGetter<Color> current, float alpha)
        {
            t.plugOptions.alphaOnly = true;
            t.adjustEnd = (start, end) => WithAlpha(start, alpha);
            return t;
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static int DOComplete(this Component target, bool withCallbacks = false)
        {
            return DOTween.Complete(target, withCallbacks);
        }

        public static int DOPause(this Component target)
        {
            return DOTween.Pause(target);
        }

        public static int DOPlay(this Component target)
        {
            return DOTween.Play(target);
        }

        public static int DORestart(this Component target, bool includeDelay = true)
        {
            return DOTween.Restart(target, includeDelay);
        }

        public static int DORewind(this Component target, bool includeDelay = true)
        {
            return DOTween.Rewind(target, includeDelay);
        }
    }
}
