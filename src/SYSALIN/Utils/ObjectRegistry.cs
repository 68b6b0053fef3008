using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Game.SpaceObjects;
using ExitGames.Client.Photon;
using JetBrains.Annotations;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SYSALIN.Utils {
	/// <summary>
	/// A registry for objects based on their PhotonView ID.
	/// <br/>
	/// Every <see cref="AbstractCloneStarObject"/> should automatically register/unregister in this registry on
	/// both <see cref="MonoBehaviour.Start()"/> and <see cref="MonoBehaviour.OnDestroy()"/> respectively.
	/// <br/>
	/// You can access the registry via a property <see cref="Instance"/>, similar to the implementation of the
	/// singleton pattern.
	/// <br/> 
	/// 
	/// Once a scene gets unloaded it becomes null.
	/// 
	/// Access
	/// <br/>------
	/// Instance - Access the ObjectRegistry instance.
	/// </summary>
	public partial class ObjectRegistry : MonoBehaviourPun, IOnEventCallback {
		/// <summary>
		/// Never assigned here, so it is passed to RaiseEvent as null.
		/// </summary>
		public static readonly RaiseEventOptions removeOptions;
		public const byte EVENT_VIEW_ID = 0;
		public const byte EVENT_PARENT_VIEW_ID = 1;
		
		/// <summary>
		/// <see cref="AbstractCloneStarObject"/>s who've spawned by scene or player actions are automatically registered upon Start.
		/// </summary>
		public readonly IDictionary<int, AbstractCloneStarObject> registeredObjects = new Dictionary<int, AbstractCloneStarObject>();
		/// <summary>
		/// Live view of the dictionary values; enumerating it while objects register or unregister
		/// throws.
		/// </summary>
		public ICollection<AbstractCloneStarObject> AllObjects => registeredObjects.Values;

		[CanBeNull] public static ObjectRegistry _instance;

		public static ObjectRegistry Instance {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return _instance;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => _instance = value;
		}
		
		public static int SequenceId {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => parentingSequenceId;
		}
		/// <summary>
		/// Counts registered IReliableSyncableObject instances: up on register, down on unregister.
		/// </summary>
		public static int parentingSequenceId;

		/// <summary>
		/// Same as <see cref="FindByPhotonView{T}"/> but for when you don't know the type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GameObject FindByPhotonView(int photonViewId) {
			// Null when the ID is not registered.
			return FindByPhotonView<AbstractCloneStarObject>(photonViewId)?.gameObject;
		}
		
		/// <summary>
		/// Uses the Instance to find the object being registered with the provided photonview in an instance object.
		/// <br/>
		/// This is especially useful for events and other Photon Network calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static T FindByPhotonView<T>(int photonViewId) where T : AbstractCloneStarObject {
			// Instance is null after a scene unloads or the registry is destroyed, so calls then
			// throw.
			return Instance.FindByPhotonViewInternal<T>(photonViewId);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnEvent(EventData photonEvent) {
			switch (photonEvent.Code) {
				case ClientNetwork.UNREGISTER_EVENT: {
					// Ignores payloads that are not an int view ID and IDs not (or no longer)
					// registered.
					if (photonEvent.CustomData is not int photonView || !registeredObjects.TryGetValue(photonView, out var registered) || registered == null) {
						break;
					}
					var cloneStarObject = registered.GetComponent<ICloneStarObject>();
					if (cloneStarObject != null) {
						UnregisterObject(cloneStarObject);
					}
					break;
				}

				case EVENT_PARENT_VIEW_ID: {
					// Payload is [object view ID, mode, optional parent view ID]; malformed
					// payloads are dropped silently.
					if (photonEvent.Parameters[ParameterCode.Data] is not object[] data || data.Length < 2 ||
					    data[0] is not int registrant || data[1] is not int operationMode) {
						break;
					}
					// With no third element the parent ID stays 0.
					int parent = default;
					if (data.Length > 2) {
						if (data[2] is not int parentViewId) {
							break;
						}
						parent = parentViewId;
					}

					// Mode 1 routes to the initial-parent path; any other value is treated as a
					// reparent.
					if (operationMode != 1) {
						OnParentingEvent(registrant, parent);
					} else {
						InitialParentEvent(registrant, parent);
					}
					break;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNameForViewID(int viewId) {
			if (registeredObjects.TryGetValue(viewId, out var registered)) {
				return registered.prefabPath;
			}
			return "UNKNOWN";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
    public static void RegisterObject(AbstractCloneStarObject o) {
      Instance.RegisterObjectInternal(o);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetSpatialParent(IOrbitObject @object, IOrbitObject parent) {
      bool hasParent = parent != null;
      // The second element is 1 when a parent is given and 0 otherwise, and a missing parent is
      // sent as view ID 0.
      object[] data = new object[] { ((MonoBehaviourPun) @object).photonView.ViewID, hasParent ? 1 : 0, hasParent ? ((MonoBehaviourPun) parent).photonView.ViewID : 0 };
      PhotonNetwork.RaiseEvent(EVENT_PARENT_VIEW_ID, data, removeOptions, SendOptions.SendReliable);
      // The local object is reparented right away; the raised event carries the change to other
      // clients.
      @object.SetParent(parent);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UnregisterObject(ICloneStarObject o) {
            Instance.UnregisterObjectInternal(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() {
            Instance = this;
            PhotonNetwork.AddCallbackTarget(this);
            // Subscribes a new handler every Awake; the unload of the registry's own scene clears
            // Instance.
            SceneManager.sceneUnloaded += scene => {
                if (scene == gameObject.scene) {
                    Instance = null;
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public T FindByPhotonViewInternal<T>(int photonViewId) where T : AbstractCloneStarObject {
            // Null for unknown IDs; throws InvalidCastException if the stored object is not a T.
            return registeredObjects.TryGetValue(photonViewId, out var registered) ? (T) registered : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy() {
            PhotonNetwork.RemoveCallbackTarget(this);
            Instance = default;
        }


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnParentingEvent(int viewID, int parentId) {
			if (!registeredObjects.TryGetValue(viewID, out var objective)) {
				Debug.LogWarning($"ViewID of gameObject being spatially parented not registered.");
				return;
			}

			if (!registeredObjects.TryGetValue(parentId, out var parent)) {
				Debug.LogWarning($"ViewID of gameObject being spatially parented WITH not registered.");
				return;
			}

			if (objective is not IOrbitObject _objective) {
				Debug.LogError(
					$"Tried to parent {objective.GetType().Name} with objectId {objective.photonView.ViewID}: was not a IOrbitObject");
				return;
			}

			if (parent is not IOrbitObject _parent) {
				Debug.LogError(
					$"Tried to parent {objective.GetType().Name} with {parent.GetType().Name} objectId {parent.photonView.ViewID}: was not a IOrbitObject");
				return;
			}
			
			// Requires an assigned position for viewID; the lookup throws otherwise.
			Debug.Log($"Edist: {TransformEvents.assignedPositions[viewID].magnitude}");
			// Removes the old parent's world offset before reparenting, then applies the assigned
			// position under the new parent.
			objective.transform.Translate(-_objective.Parent.transform.position);
			_objective.SetParent(_parent);
			objective.transform.Translate(TransformEvents.assignedPositions[viewID]);
			Debug.Log($"Edist after parent: {TransformEvents.assignedPositions[viewID].magnitude}");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void RegisterObjectInternal(AbstractCloneStarObject o) {
			// Duplicate registrations are ignored, so the sequence counter is only raised once per
			// ID.
			if (registeredObjects.ContainsKey(o.photonView.ViewID)) {
				// No need to have duplicates
				return;
			}
			registeredObjects[o.photonView.ViewID] = o;
			if (o is IReliableSyncableObject) {
				parentingSequenceId++;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void UnregisterObjectInternal(ICloneStarObject o) {
			// Removal happens even if the ID was never registered, but the counter is still
			// lowered for reliable objects.
			registeredObjects.Remove(o.photonView.ViewID);
			if (o is IReliableSyncableObject) {
				parentingSequenceId--;
			}
			
			if (o is Component c) {
				// Unregistering also destroys the whole GameObject.
				Destroy(c.gameObject);
			}
		}
	}
}
