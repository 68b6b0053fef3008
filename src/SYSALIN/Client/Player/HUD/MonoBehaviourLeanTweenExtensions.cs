using System;
using UnityEngine;

namespace SYSALIN.Client.Player.HUD
{
    /// <summary>
    /// Tweening a value that a HUD element reads and writes through a getter and a setter: the tween
    /// belongs to the element's game object and starts from what the getter reads now.
    /// </summary>
    public static class MonoBehaviourLeanTweenExtensions
    {
        public static LTDescr LeanTween(this MonoBehaviour owner, Func<Vector2> getter, Action<Vector2> setter, Vector2 to, float time)
        {
            return global::LeanTween.value(owner.gameObject, getter(), to, time).setOnUpdate(setter);
        }
    }
}
