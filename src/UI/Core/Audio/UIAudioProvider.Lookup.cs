using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core.Audio
{
    public partial class UIAudioProvider
    {
        /// <summary>
        /// The click sound of this provider's tables (its easings time the terminal panels' fades);
        /// a default one when the tables have none.
        /// </summary>
        public UIAudioEventRef ClickSound =>
            refs?.Find(x => x.Type == UIAudioEventRef.ESoundType.Click) ?? new UIAudioEventRef { SoundType = UIAudioEventRef.ESoundType.Click };

        /// <summary>
        /// Every provider in the scene.
        /// </summary>
        public static UIAudioProvider[] All => FindObjectsOfType<UIAudioProvider>();

        /// <summary>
        /// The provider whose document shows the element: the one on the element's panel, or the one
        /// whose document root is an ancestor of the element.
        /// </summary>
        public static UIAudioProvider FindDefined(VisualElement ve)
        {
            if (ve == null)
            {
                return null;
            }

            foreach (var provider in All)
            {
                var root = provider.doc != null ? provider.doc.rootVisualElement : null;
                if (root == null)
                {
                    continue;
                }

                if ((ve.panel != null && root.panel == ve.panel) || root == ve || root.Contains(ve))
                {
                    return provider;
                }
            }

            return null;
        }

        /// <summary>
        /// The provider holding the global tables for the object: the nearest one on it or its
        /// parents with global sounds, else any such provider in the scene.
        /// </summary>
        public static UIAudioProvider FindGlobal(GameObject gameObject)
        {
            bool HasGlobal(UIAudioProvider p) => p != null && p.refs != null && p.refs.Any(r => r.Source == AudioTableType.Global);

            if (gameObject != null)
            {
                foreach (var provider in gameObject.GetComponentsInParent<UIAudioProvider>())
                {
                    if (HasGlobal(provider))
                    {
                        return provider;
                    }
                }
            }

            return All.FirstOrDefault(HasGlobal);
        }

        /// <summary>
        /// The providers owning the element and its ancestors, nearest first, keyed by the element
        /// that is the provider's document root.
        /// </summary>
        public static List<KeyValuePair<VisualElement, UIAudioProvider>> FindLocals(VisualElement ve)
        {
            var result = new List<KeyValuePair<VisualElement, UIAudioProvider>>();
            for (var e = ve; e != null; e = e.parent)
            {
                if (e.UIAudioProvider() is { } provider)
                {
                    result.Add(new KeyValuePair<VisualElement, UIAudioProvider>(e, provider));
                }
            }

            if (result.Count == 0 && FindDefined(ve) is { } defined)
            {
                result.Add(new KeyValuePair<VisualElement, UIAudioProvider>(ve, defined));
            }

            return result;
        }
    }

    /// <summary>
    /// Element-side helpers of the UI audio: finding an element's provider and attaching the sound
    /// an element carries; plus the small log, colour and delegate helpers the provider uses.
    /// </summary>
    public static class UIAudioExtensions
    {
        /// <summary>
        /// The provider whose document shows the element.
        /// </summary>
        public static UIAudioProvider Provider(this VisualElement ve) => Audio.UIAudioProvider.FindDefined(ve);

        /// <summary>
        /// The provider whose document root is this very element, or null.
        /// </summary>
        public static UIAudioProvider UIAudioProvider(this VisualElement ve)
        {
            if (ve == null)
            {
                return null;
            }

            if (ve.userData is UIDocument document)
            {
                return document.GetComponent<UIAudioProvider>();
            }

            return Audio.UIAudioProvider.All.FirstOrDefault(p => p.doc != null && p.doc.rootVisualElement == ve);
        }

        /// <summary>
        /// Attaches the sound the element carries as its userData (as templates hand a
        /// UIAudioEventRef to their element).
        /// </summary>
        public static void CheckForAudio(this VisualElement ve)
        {
            if (ve?.userData is UIAudioEventRef audio)
            {
                Audio.UIAudioProvider.AddSoundAction(ve, audio);
            }
        }

        public static void log(this string message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Wraps the text in a rich text colour tag.
        /// </summary>
        public static string AddColorTag(this string text, string color)
        {
            return $"<color={color}>{text}</color>";
        }

        /// <summary>
        /// The function's value, or the default when it is missing or throws.
        /// </summary>
        public static T InvokeGracefully<T>(this System.Func<T> function)
        {
            if (function == null)
            {
                return default;
            }

            try
            {
                return function();
            }
            catch (System.Exception e)
            {
                Debug.LogException(e);
                return default;
            }
        }

        /// <summary>
        /// Removes every entry matching the predicate; returns how many were removed.
        /// </summary>
        public static int RemoveAll<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, System.Func<KeyValuePair<TKey, TValue>, bool> predicate)
        {
            var doomed = dictionary.Where(predicate).Select(kv => kv.Key).ToList();
            foreach (var key in doomed)
            {
                dictionary.Remove(key);
            }

            return doomed.Count;
        }
    }
}
