/*
 * Lets a GameObject act as a context-info item by delegating to another IContextInfoItem. Awake
 * picks that item once and subscribes to its OnUpdated. From then on the provider re-raises that
 * event through its own OnUpdated and answers ContextInfo from the item. OnDestroy removes the
 * subscription. The override, rarity, modifier and stats fields are inspector data that these
 * methods do not read.
 */
namespace Client.Player.Interactions
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Code.Utilities.Attributes;
    using SYSALIN.Client;
    
    using SYSALIN.Ship.Object;
    using Gameplay.Carryables;
    using Sirenix.OdinInspector;
    using UnityEngine;
    using UnityEngine.Serialization;
using SYSALIN.Client.Player.Interactions;

    public class ContextInfoProvider : MonoBehaviour, IContextInfoItem
    {
        [FormerlySerializedAs("OverrideContextInfo")]
        [BoolToggleButtons("Override ContextInfo", "Use Source Lookup")]
        [SerializeField]
        public bool overrideContextInfo = false;

        [FormerlySerializedAs("ContextInfoSource")]
        [SerializeField]
        public MonoBehaviour contextInfoSource;

        [SerializeField]
        public ContextInfo overridenContextInfo;

        [SerializeField]
        public RarityType overridenRarity;

        [SerializeReference]
        public List<ContextInfoModifier> modifiers;

        [BoolToggleButtons("Hide Stats", "Show Stats")]
        [SerializeField]
        public bool hideStats = false;

        [SerializeField]
        public bool includeChildStatCollections = false;

        public bool DisallowTooltipUsage;

        public event Action OnUpdated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add => this._onUpdated += value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove => this._onUpdated -= value;
        }

        public IContextInfoItem _contextItem;
        private Action _onUpdated;
        public List<ContextInfoModifier> Modifiers { [MethodImpl(MethodImplOptions.NoInlining)] get => this.modifiers; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FireUpdate()
        {
            // Uses a null-conditional invoke, so firing with no subscribers does nothing.
            this._onUpdated?.Invoke();
        }
        
        public ContextInfoViewModel ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Null until Awake finds an item, and still null if Awake found none.
                return this._contextItem?.ContextInfo;
            }
        }

        public object ContextInfoSource { [MethodImpl(MethodImplOptions.NoInlining)] 
            get => this.contextInfoSource ?? this._contextItem?.ContextInfoSource; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            // Tries, in order, the explicit source if it implements IContextInfoItem, then another
            // item on this object, then one on the hierarchy root, then one on the direct parent.
            // The first non-null result wins. Example: with no source set and a sibling item on
            // this object, the sibling is used even if the root also has one.
            this._contextItem =
                this.contextInfoSource as IContextInfoItem ??
                this.OtherItemOn(this.transform) ??
                this.OtherItemOn(this.transform.root) ??
                this.OtherItemOn(this.transform.parent);

            if (this._contextItem != null)
            {
                this._contextItem.OnUpdated += this.FireUpdate;
            }
            else
            {
                Debug.LogWarning("CouldnÂ´t find Parent ContextItem. ExampleTarget: " + this.name);
                // Debug.Break pauses play mode in the editor. No subscription was made in this
                // branch, so nothing has to be undone later.
                Debug.Break();
            }
        }

        /// <summary>
        /// The first context item on the object other than this provider; null for no object.
        /// </summary>
        public IContextInfoItem OtherItemOn(Transform target)
        {
            // The provider is itself an IContextInfoItem, so it is excluded by reference to keep
            // it from delegating to itself.
            return target == null ? null : Array.Find(target.GetComponents<IContextInfoItem>(), item => !ReferenceEquals(item, this));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            if (this._contextItem != null)
            {
                // Unsubscribes so the delegated item no longer calls into a destroyed provider.
                this._contextItem.OnUpdated -= this.FireUpdate;
            }
        }
    }
}
