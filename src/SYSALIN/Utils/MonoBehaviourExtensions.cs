/*
 * Extension helpers on MonoBehaviour for cloning a template object and for running an action after
 * a delay through a coroutine.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Utils
{
    public static class MonoBehaviourExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T InstantiateTemplate<T>(this MonoBehaviour behaviour, T template, Transform parent = null) where T : Component
        {
            T copy = null;

            var pos = Vector3.zero;
            var rot = Quaternion.identity;

            // The template is switched off before cloning, so the copy starts inactive and its
            // Awake and OnEnable run only at SetActive(true) below. The template itself stays
            // inactive afterwards.
            template.gameObject.SetActive(false);

            // With a parent, the copy keeps the template's local transform under that parent;
            // without one, it sits at the origin with no rotation.
            if (parent != null)
                copy = UnityEngine.Object.Instantiate(template, parent);
            else
                copy = UnityEngine.Object.Instantiate(template, pos, rot);

            copy.gameObject.SetActive(true);
            return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GameObject InstantiateTemplate(this MonoBehaviour behaviour, GameObject template, Transform parent = null)
        {
            GameObject copy = null;
            var pos = Vector3.zero;
            var rot = Quaternion.identity;
            template.SetActive(false);
            if (parent != null)
                copy = UnityEngine.Object.Instantiate(template, parent);
            else
                copy = UnityEngine.Object.Instantiate(template, pos, rot);
            copy.SetActive(true);
            return copy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void InvokeDelayed(this MonoBehaviour behaviour, Action func, float delay)
        {
            // The coroutine runs on behaviour, so deactivating or destroying that object before
            // the delay passes means func never runs.
            behaviour.StartCoroutine(InvokeAfterDelay());

            IEnumerator InvokeAfterDelay()
            {
                yield return new WaitForSeconds(delay);
                func();
            }
        }
    }
}
