/*
 * Lets a component with a collider be looked up as an interactable and carry highlight and
 * interaction-info state. In play mode, Start registers the collider found in Awake in a static
 * map and OnDestroy removes it, so GetByCollider can turn a hit collider into its interactable.
 * Setting Activated runs SetHighlighted, which updates IsInteractive and raises OnHighlighted.
 * Assigning InteractionInfo raises InteractionInfoUpdated with this component as the provider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.Player.Interactions;

namespace SYSALIN.Client.Player.Interactions
{
    [RequireComponent(typeof(Collider))]
    public partial class AbstractInteractable : MonoBehaviour, IInteractionInfoProvider
    {
        private Action<bool> _onHighlighted;

        /// <summary>
        /// Shared by every instance and keyed by collider, so the interactable registered last for
        /// a collider is the one returned.
        /// </summary>
        public static readonly IDictionary<Collider, AbstractInteractable> InteractableCache = new Dictionary<Collider, AbstractInteractable>();
        [SerializeField]
        public float interactDistance;

        [SerializeField]
        public InteractionInfo interactionInfo;

        /// <summary>
        /// Backed by a private delegate so SetHighlighted can test whether any handler is attached
        /// before calling it.
        /// </summary>
        public event System.Action<bool> OnHighlighted
        {
            add
            {
                _onHighlighted += value;
            }

            remove => _onHighlighted -= value;
        }

        private Action<IInteractionInfoProvider> _interactionInfoUpdated;
        public event Action<IInteractionInfoProvider> InteractionInfoUpdated
        {
            add { _interactionInfoUpdated += value; }
            remove { _interactionInfoUpdated -= value; }
        }

        /// <summary>
        /// Filled in Awake from the required Collider and used as this component's key in the
        /// static cache.
        /// </summary>
        [NonSerialized]
        public Collider ClickerCollider;
        public InteractionInfo defaultInteractionInfo;
        public bool _isInteractive;
        [Tooltip("Used to prevent the interaction info from being defaulted when set via other scripts.")]
        public bool DontSelfSetInteractionInfo;
        public bool initialized;
        public bool ShowContextInfo;

        public InteractionInfo DefaultInteractionInfo => defaultInteractionInfo;

        public float InteractDistance => interactDistance;
        public virtual bool IsInteractive { get => _isInteractive; set => _isInteractive = value; }
        public InteractionInfo InteractionInfo
        {
            get => interactionInfo;
            // Raises InteractionInfoUpdated on every assignment, even when the value is unchanged.
            set
            {
                interactionInfo = value;
                _interactionInfoUpdated?.Invoke(this);
            }
        }

        public virtual void Awake()
        {
            ClickerCollider = GetComponent<Collider>();
        }
        public virtual void Start()
        {
            // Skipped outside play mode, so editor calls never add entries to the static cache.
            if (!Application.isPlaying) return;
            if (ClickerCollider is not null)
            {
                InteractableCache[ClickerCollider] = this;
            }
        }
        public virtual void OnDestroy()
        {
            if (!Application.isPlaying) return;
            if (ClickerCollider is not null)
            {
                InteractableCache.Remove(ClickerCollider);
            }
        }

        public static bool GetByCollider(Collider c, out AbstractInteractable interactable)
        {
            // Returns false with a null interactable when the collider was never registered or its
            // owner has been destroyed.
            return InteractableCache.TryGetValue(c, out interactable);
        }

        public void SetHighlighted(bool isHighlighted)
        {
            // IsInteractive follows the highlight state before any listener runs. The Debug.Log
            // calls only trace whether a handler is attached.
            IsInteractive = isHighlighted;
            if (isHighlighted)
            {
                Debug.Log("Highlight", this);
                if (_onHighlighted is null)
                {
                    Debug.Log("Nothing", this);
                }
                else
                {
                    Debug.Log("Something", this);
                    _onHighlighted(isHighlighted);
                }
            }
            else
            {
                _onHighlighted?.Invoke(isHighlighted);
            }

            Highlighted(isHighlighted);
        }

        public virtual void Highlighted(bool isHighlighted)
        {
            IsInteractive = isHighlighted;

            _onHighlighted?.Invoke(isHighlighted);   
        }

        /// <summary>
        /// Null unless a subclass overrides it, which keeps CanShowContextInfo false.
        /// </summary>
        public virtual ContextInfoViewModel ContextInfo { get; }
        public bool _activated;

        /// <summary>
        /// True while the player is within reach of this interactable; the interactable is
        /// highlighted exactly while activated.
        /// </summary>
        public bool Activated
        {
            get => _activated;
            set
            {
                // The early return means assigning the same value again never re-runs
                // SetHighlighted.
                if (_activated == value)
                {
                    return;
                }

                _activated = value;
                SetHighlighted(value);
            }
        }

        /// <summary>
        /// this != null uses Unity's overloaded comparison, so a destroyed component reports false
        /// here.
        /// </summary>
        public bool CanShowContextInfo => ShowContextInfo && this != null && ContextInfo != null && ClickerCollider != null;

        public ContextInfoProvider ContextInfoProvider;

        public void OnValidate()
        {
            // Runs in the editor when values change: the info is reset to the default unless
            // DontSelfSetInteractionInfo is set.
            if (!DontSelfSetInteractionInfo) interactionInfo = defaultInteractionInfo;
        }
    }
}
