/*
 * Attaches hover and click sounds to UI Toolkit elements and plays named one-shot sounds. Each
 * provider copies sound refs from its UIAudioTable assets in Reload. It answers the HoverAudio,
 * ClickAudio and ErrorAudio events only when they name its own document's panel. A static map
 * shared by every provider ties each VisualElement to one UIAudioElement. AddSoundAction fills
 * that map and hooks the callbacks, and the element's detach callback and OnRemoved undo them.
 * AddSound and AddSounds find the matching ref through another provider and apply it one frame
 * later.
 */
using Opsive.Shared.Events;
using Opsive.UltimateCharacterController.Inventory;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UIElements;
using static UI.Core.Audio.UIAudioEventRef;
using EventHandler = Opsive.Shared.Events.EventHandler;

namespace UI.Core.Audio
{
    public partial class UIAudioProvider : MonoBehaviour
    {

        [SerializeField]
        public List<UIAudioTable> containers;
        public IPanel panel;
        public List<UIAudioEventRef> refs;
        public UIDocument doc;
        /// <summary>
        /// The map is static, so every provider sees the same entries. An entry is removed only by
        /// OnRemoved or ValidateAudioElements; a detach alone clears its sounds but keeps the
        /// entry.
        /// </summary>
        public static Dictionary<VisualElement, UIAudioElement> audioElements = new Dictionary<VisualElement, UIAudioElement>();
        public List<VisualElement> localAudioElements = new List<VisualElement>();

        public void Awake()
        {
        }

        /// <summary>
        /// Start runs as a coroutine. Waiting until the end of the first frame gives the UIDocument
        /// a live panel before events are registered and refs are loaded.
        /// </summary>
        public IEnumerator Start()
        {
            doc = GetComponent<UIDocument>();
            yield return new WaitForEndOfFrame();
            EventHandler.RegisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "HoverAudio", OnOneShot);
            EventHandler.RegisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "ClickAudio", OnOneShot);
            EventHandler.RegisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "ErrorAudio", OnOneShot);
            // Refs are rebuilt whenever the panel settings switch to another visual tree asset.
            doc.panelSettings.visualTreeAssetChanged += ((PanelSettings p, VisualTreeAsset ve) => { Reload(); });

            Reload();

        }

        public void OnOneShot(UIAudioEventRef.ESoundType soundType, string name, IPanel panel)
        {
            // The panel check stops every provider in the scene from playing the same global
            // event; only the provider that owns the panel plays it.
            if (panel == doc.panelSettings.panel)
            {
                PlayOneShot(soundType, name);
            }
        }

        public void OnAdded(VisualElement ve, IPanel p) =>
            ve.CheckForAudio();

        /// <summary>
        /// Teardown has three steps. It clears the cached element's sounds and callbacks, removes
        /// the element from its own provider's list, and then removes it from the list of the
        /// nearest ancestor that has a provider.
        /// </summary>
        public static void OnRemoved(VisualElement ve)
        {
            if (audioElements.ContainsKey(ve))
            {
                $"Removing {ve.name} from element cache.".log();
                // DetachedEvent is called directly with a default event so the callbacks are
                // removed even when no real detach event arrives.
                audioElements[ve].DetachedEvent(default);
                audioElements.Remove(ve);
            }

            if (ve.Provider() is UIAudioProvider p)
            {
                p.localAudioElements.Remove(ve);
            }

            var parent = ve.parent;

            // The walk stops at the first ancestor that has a provider, so providers further up
            // keep any entry they hold.
            while (parent != null)
            {
                if (parent.UIAudioProvider() is { } provider)
                {
                    provider.localAudioElements.Remove(ve);
                    break;
                }

                parent = parent.parent;
            }
        }

        public void CheckForAudio(VisualElement root)
        {
            // The recursion checks descendants depth-first; root itself is never passed to
            // CheckForAudio.
            foreach (var item in root.Children())
            {
                item.CheckForAudio();
                CheckForAudio(item);
            }
        }

        public UIAudioEventRef GetEvent(UIAudioEventRef.ESoundType type, string name)
        {
            // With type None, all refs are searched. Refs whose own Type is None are still
            // excluded on the next line, so GetEvent(None, "tap") returns any typed ref named
            // "tap".
            var events = type == UIAudioEventRef.ESoundType.None ? refs : refs.FindAll(x => x.Type == type);
            var names = events.FindAll(x => x.Name == name && x.Type != UIAudioEventRef.ESoundType.None);
            // Refs with source Undefined are preferred over Global ones. Refs with any other
            // source are never returned.
            return names.FirstOrDefault(x => x.Source == AudioTableType.Undefined) ?? names.FirstOrDefault(x => x.Source == AudioTableType.Global) ?? null;
        }

        public static void AddSoundAction(VisualElement ve, UIAudioEventRef sound)
        {
            // There is at most one UIAudioElement per VisualElement, and later calls reuse it.
            if (!audioElements.TryGetValue(ve, out var element))
            {
                element = new UIAudioElement();
                // The click callback is kept in a field so DetachedEvent can unregister the exact
                // same delegate.
                element.clickEvent = _ => element.Clicked();
                ve.RegisterCallback<DetachFromPanelEvent>(element.DetachedEvent);
                audioElements.Add(ve, element);
            }
            element.SetSound(sound);

            element.ve = ve;
            ve.RegisterCallback<MouseEnterEvent>(element.OnHovered);
            // When the element sits inside a Button, the click is hooked on the Button so a click
            // anywhere on it plays the sound. DetachedEvent unregisters from both places.
            if (ve.parent is Button)
            {
                ve.parent.RegisterCallback<ClickEvent>(element.clickEvent);
            }
            else
            {
                ve.RegisterCallback<ClickEvent>(element.clickEvent);
            }
        }


        public void Reload()
        {
            // The list is rebuilt from scratch, and null containers are skipped.
            refs.Clear();

            foreach (var item in containers)
            {
                if (item != null)
                {
                    refs.AddRange(item.refs);
                }
            }

            if (containers.Count == 0)
            {
                Debug.LogWarning("No containers defined for UIAudioProvider. Defaults will not be used.".AddColorTag("silver"));
            }
            else if (refs.Count == 0)
            {
                Debug.LogWarning("Containers defined did not output references. They may be corrupted or empty.".AddColorTag("silver"));
            }
        }

        [ObsoleteAttribute("Use AddSound or AddSounds instead")]
        public static string CreateUSS(UIAudioEventRef.ESoundType type, string name)
        {
            // For type Click and name "tap" this yields "--Click-sound: tap".
            return $"--{type}-sound: {name}".Trim();
        }

        public static void AddSound(VisualElement ve, UIAudioEventRef.ESoundType type, string soundKey, AudioTableType tableType = AudioTableType.Undefined)
        {
            // The first lookup needs an exact match on type, source and key in the provider
            // FindDefined returns. Otherwise it falls back to a Global ref in the provider that
            // FindGlobal returns for the element's own provider. If neither matches, nothing is
            // attached.
            if (UIAudioProvider.FindDefined(ve) is { } source
                && source.refs.Find(x => x.Type == type && x.Source == tableType && x.Name == soundKey) is { } audio)
            {
                // The attachment is deferred by one frame's deltaTime instead of being done
                // immediately.
                ve.Action(x => AddSoundAction(ve, audio), delayBy: Time.deltaTime);
            }
            else if (ve.UIAudioProvider() is { } provider && FindGlobal(provider.gameObject) is { } s &&
                     s.refs.Find(x => x.Type == type && x.Source == AudioTableType.Global && x.Name == soundKey) is { } audio1)
            {
                ve.Action(x => AddSoundAction(ve, audio1), delayBy: Time.deltaTime);
            }
        }

        public static void AddSounds(VisualElement ve, string soundKey = "list")
        {
            // The search picks the first local entry whose first ref named soundKey is a
            // UIAudioListEventRef. That ref then assigns its list events to ve after a deltaTime
            // delay.
            if (FindLocals(ve).Find(x => x.Value.refs.Find(y => y.Name == soundKey) is UIAudioListEventRef) is { } l && l.Value.refs.Find(x => x.Name == soundKey) is { } kvp)
            {
                ve.Action((v) => kvp.AssignListEvents(ve), delayBy: Time.deltaTime);
            }
        }

        public void PlayOneShot(UIAudioEventRef.ESoundType type, string name)
        {
            if (GetEvent(type, name) is { } sound)
            {
                sound.PlayOneShot();
            }
        }

        public void OnDestroy()
        {
            // The unregister calls must match the generic signature and names used in Start, or
            // the handlers stay registered.
            EventHandler.UnregisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "HoverAudio", OnOneShot);
            EventHandler.UnregisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "ClickAudio", OnOneShot);
            EventHandler.UnregisterEvent<UIAudioEventRef.ESoundType, string, IPanel>(this, "ErrorAudio", OnOneShot);
        }

        public static void ValidateAudioElements()
        {
            // Drops cache entries whose key is null.
            audioElements.RemoveAll(ae => ae.Key == null);
        }
    }

    /// <summary>
    /// Holds the sounds of one element, at most one per sound type, plus the click delegate that
    /// was registered for it.
    /// </summary>
    public class UIAudioElement
    {
        public VisualElement ve;
        public EventCallback<ClickEvent> clickEvent;
        public Dictionary<UIAudioEventRef.ESoundType, UIAudioEventRef> sounds = new Dictionary<ESoundType, UIAudioEventRef>();

        public void DetachedEvent(DetachFromPanelEvent evt)
        {
            // The sounds are cleared and the callbacks removed, but the entry stays in the static
            // cache.
            sounds.Clear();
            ve.UnregisterCallback<MouseEnterEvent>(OnHovered);
            ve.UnregisterCallback<ClickEvent>(clickEvent);
            (ve.parent as Button)?.UnregisterCallback<ClickEvent>(clickEvent);
            AudioEvent.Clear(ve);
        }

        public void PlaySound(UIAudioEventRef.ESoundType type)
        {
            if (!sounds.ContainsKey(type))
                return;

            sounds[type].PlayOneShot();
        }

        public void SetSound(UIAudioEventRef audio)
        {
            // The first ref set for a type wins, and later refs of the same type are ignored.
            if (!sounds.ContainsKey(audio.Type))
                sounds.Add(audio.Type, audio);
        }

        public void Clicked()
        {
            if (ve is Button b)
            {
                // On a Button, the first content child stops taking pointer input; First()
                // requires the Button to have at least one content child.
                b.contentContainer.Children().First().pickingMode = PickingMode.Ignore;
            }

            PlaySound(UIAudioEventRef.ESoundType.Click);
        }

        public void OnHovered(MouseEnterEvent evt)
        {
            PlaySound(UIAudioEventRef.ESoundType.Hover);
        }
    }

    /// <summary>
    /// Asset that lists sound refs and parameter templates; Reload copies its refs into a provider.
    /// </summary>
    [CreateAssetMenu(fileName = "New Audio Container", menuName = "CG/UI/UI Audio Container ", order = 100)]
    public class UIAudioTable : ScriptableObject
    {
        [SerializeField]
        public List<UIAudioEventRef> refs = new List<UIAudioEventRef>();
        [SerializeField]
        public List<EventParameterTemplate> parameters = new List<EventParameterTemplate>();

        public IReadOnlyCollection<EventParameterTemplate> Parameters => parameters;
        public IReadOnlyList<UIAudioEventRef> Sounds => refs;


    }

    [Serializable]
    public class EventParameterTemplate
    {
        public string Key;
        /// <summary>
        /// Remap maps input from the range 0..ClampNormalizeValue into 0..1.
        /// </summary>
        public float ClampNormalizeValue = 9999999;
        public Func<float> valueFunction;
        /// <summary>
        /// The value is computed by the function on each read and is not cached.
        /// </summary>
        public float Value => valueFunction.InvokeGracefully();

        public float Remap(float input) => CFastMath.Remap(0, ClampNormalizeValue, 0, 1f, input);
    }

    [Serializable]
    public class EventParameterValue
    {
        public string ParameterKey;
        public string InstanceKey = "Value";
        public Func<float> valueFunction;
        public float Value => valueFunction.InvokeGracefully();
    }
}
