/*
 * A scene component that can be pinged and unpinged. When pinged, it starts each clear condition's
 * listeners with ClearPing as their callback. ClearPing is also registered in Start for the Opsive
 * OnUsableActivated event on this GameObject, and hands the ping info stored on the parent
 * PingableItemCollection to PingComponent.Unping. The parent collection is looked up lazily and
 * cached, and OnDisabling subscribers are told when the component is disabled, provided clear
 * conditions are set.
 */
using Opsive.Shared.Inventory;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Localization;
using UI.Core;
using System;
using Opsive.Shared.Events;
using System.Linq;

namespace UI.Ping
{
    public partial class PingableItem : MonoBehaviour
    {
        #region fields
        private Action _onDisabling;

        [SerializeField] public Transform pingLocation;
        [SerializeField] public int index;
        [SerializeReference] public System.Collections.Generic.List<PingClearCondition> clearConditions;

        /// <summary>
        /// Lower values win when several items are hit by one ping.
        /// </summary>
        [SerializeField] public int priority;

        /// <summary>
        /// The pings this item offers, picked by index.
        /// </summary>
        [SerializeField] public System.Collections.Generic.List<PingDefinition> PingDefinitons = new System.Collections.Generic.List<PingDefinition>();
        #endregion

        #region properties
        public event Action OnDisabling
        {
            // Removing before adding keeps any given handler subscribed at most once, so adding
            // the same delegate twice still gives one call per event.
            add { _onDisabling -= value; _onDisabling += value; }
            remove { _onDisabling -= value; }
        }

        public PingableItemCollection collection;

        public Transform FollowTransform => pingLocation;
        public int Index
        {
            get => index;
            set => index = value;
        }
        public virtual PingableItemCollection Parent
        {
            get
            {
                // Unity's overloaded bool test also treats a destroyed collection as missing, so
                // it is looked up again in the parents.
                if (!collection)
                    collection = GetComponentInParent<PingableItemCollection>();

                return collection;
            }
        }

        public string DisplayText { get { return null; } }

        /// <summary>
        /// The object the item belongs to and is pinged on: its collection.
        /// </summary>
        public PingableItemCollection container => Parent;

        /// <summary>
        /// A destroyed item counts as dead, so its pings are taken down.
        /// </summary>
        public virtual bool Dead => IsDestroyed();

        /// <summary>
        /// Unity's overloaded == makes a destroyed component compare equal to null, so this is true
        /// after Destroy even while the C# reference still exists.
        /// </summary>
        public bool IsDestroyed() => this == null;
        #endregion

        public void Start()
        {
            Opsive.Shared.Events.EventHandler.RegisterEvent(gameObject, "OnUsableActivated", ClearPing);
        }

        public void ClearPing()
        {
            // Parent gives the collection, and its pingInfo is passed with this item's transform
            // so PingComponent can take this ping down.
            PingComponent.PingTargetInfo info = Parent.GetComponent<PingableItemCollection>().pingInfo;
            PingComponent.Unping(info, transform);
        }

        public void Pinged()
        {
            // With no clear conditions, no listener is started here and the ping stays until
            // something else clears it.
            if (clearConditions == null || clearConditions.Count <= 0)
                return;

            foreach (var condition in clearConditions)
            {
                condition.StartListeners(this, ClearPing);
            }
        }

        public void OnDisable()
        {
            // Matches Pinged: without clear conditions no listeners were started, so OnDisabling
            // subscribers are not told either.
            if (clearConditions == null || clearConditions.Count <= 0)
                return;

            _onDisabling?.Invoke();
        }

        public void Init(PingableItemCollection collection)
        {

        }
    }
}
