/*
 * Creates networked objects through Photon and links Photon views to existing game-model objects.
 * Direct calls instantiate a prefab named from a GUID, add a level entry to the instantiation data
 * when the GUID is Empty, pass that data to the prefab's instantiate callback, and return its
 * AbstractCloneStarObject. Queued calls store the request with a freshly numbered view id and
 * return a callback holder. Each InstantiateNextObject call dequeues one request, instantiates it
 * and fires that callback. The queue, the id counter and Instance are static and shared by all
 * callers.
 */
using SYSALIN.Utils;
using Photon.Pun;
using Photon.Realtime;
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Network
{
    /// <summary>
    /// Instantiate CloneStarObjects with the Factory (Singleton not inherited)
    /// </summary>
    public class ObjectFactory : MonoBehaviour
    {
        /// <summary>
        /// Set by the latest Awake and cleared by any factory's OnDestroy, so it is null before a
        /// factory wakes; a second factory overwrites the first.
        /// </summary>
        public static ObjectFactory Instance { get; set; }

        /// <summary>
        /// Returned before the object exists. The caller assigns OnInstantiated, which
        /// InstantiateNextObject invokes once the queued request is processed.
        /// </summary>
        public class InstantiationCallback
        {
            public Action<AbstractCloneStarObject> OnInstantiated;
        }

        public struct ToInstantiateObject
        {
            public GUIDUnion Guid;
            public Vector3 WorldPos;
            public Quaternion Rot;
            public System.Collections.Generic.Dictionary<byte, object> InstantiationData;
            public InstantiationCallback Callback;
        }

        /// <summary>
        /// Static, so pending requests outlive the factory component and are emptied only by
        /// dequeuing or ClearSpawnQueue.
        /// </summary>
        public static Queue<ToInstantiateObject> instantiationQueue = new Queue<ToInstantiateObject>();

        /// <summary>
        /// Starts at 1 and is post-incremented by both QueuedInstantiateSpaceObject and
        /// GetNewPhotonViewId, which therefore share one sequence.
        /// </summary>
        public static int photonViewId;

        public void Awake()
        {
            Instance = this;
        }

        static ObjectFactory()
        {
            photonViewId = 1;
        }

        public void OnDestroy()
        {
            Instance = null;
        }

        /// <summary>
        /// Searches a 0.1-unit sphere around the view, ignoring triggers and the Asteroid layer,
        /// for a MonoBehaviour that implements an interface whose simple name equals
        /// componentType.Name. For each match it looks for a child named ClassName, an underscore
        /// and the match's type name. It adds the view id to the first such child's object and
        /// returns it, or returns null when nothing is found.
        /// </summary>
        public static ICloneStarObject AttachCloneStarObject(PhotonView view, Type componentType)
        {
            int id = view.ViewID;

            // ~GetMask inverts the Asteroid bit, so every other layer is tested.
            var hits = Physics.OverlapSphere(view.gameObject.transform.position, 0.1f, ~(LayerMask.GetMask("Asteroid")), QueryTriggerInteraction.Ignore);
            foreach (var hit in hits)
            {
                // Search GameObject for all components of type "componentType".
                var hitNodes =
                    Array.FindAll(hit.gameObject.GetComponents(typeof(MonoBehaviour)),
                        c => c.GetType().GetInterface(componentType.Name) != null);

                foreach (var hitNode in hitNodes)
                {
                    // Concatenating a Type uses its namespace-qualified name, so the child must be
                    // named ClassName_ followed by that full name.
                    var node =
                        hit.gameObject.transform.Find(AbstractCloneStarObjectNode.ClassName + "_" +
                                                              hitNode.GetType());

                    // If Found: Add IDs newly constructed connections, Register in Bus.
                    if (node != null)
                    {
                        var acso = (AbstractCloneStarObject) node.GetComponent(typeof(ICloneStarObject));
                        acso.ViewIDs.Add(id);
                        return acso;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// When the view's own GameObject has an AbstractCloneStarObject, that object takes the id.
        /// Otherwise the method falls back to the proximity search keyed on the component's type.
        /// Either way, the object found is added to its streaming manager.
        /// </summary>
        public static void RegisterComponent(PhotonView view, Component comp)
        {
            int id = view.ViewID;

            // If not a node...
            var acso =
                (AbstractCloneStarObject) view.gameObject
                    .GetComponent(typeof(AbstractCloneStarObject));

            if (acso != null)
            {
                acso.ViewIDs.Add(id);
                ((ModelStreamingManager) acso.Bus).AddModel(acso);
                return;
            }

            // If not node, and not CSO...
            var ocso = AttachCloneStarObject(view, comp.GetType());

            // Find Static CSO Nodes (surface area of sphere "around" cast)
            if (ocso != null)
            {
                // AttachCloneStarObject has already added the id, so the found object receives it
                // both in ViewIDs and through this call.
                ocso.OnNewViewOwned(view.ViewID);
                ((ModelStreamingManager) ocso.Bus).AddModel(ocso);
            }
        }

        /// <summary>
        /// Null is ignored; otherwise the object's bus, which must be a ModelStreamingManager,
        /// removes the model.
        /// </summary>
        public static void DestroyCloneStarObject(AbstractCloneStarObject cloneStarObject)
        {
            if(cloneStarObject!=null)
                ((ModelStreamingManager)cloneStarObject.Bus).RemoveModel(cloneStarObject);
        }

        /// <summary>
        ///     Clone Star Object Instantiation. 
        /// T is the return type, which returned is the CloneStarObject component attached to the root of the GameObject defined by the input Guid. 
        /// T must be a subclass of AbstractCloneStarObject.
        /// </summary>
        public static T InstantiateSpaceObjectByGUID<T>(GUIDUnion guid, Vector3 worldPos, Quaternion rot, System.Collections.Generic.Dictionary<byte, object> instantiationData = null) where T : AbstractCloneStarObject
        {
            // Runs before instantiation so that the level entry, when added, reaches the prefab's
            // callback.
            CheckForLevelUpdate(guid, ref instantiationData);
            
            AbstractCloneStarObject objectRef;
            var instancedObj = PhotonNetwork.Instantiate(guid.ToResourceName(), worldPos, rot);
            // The prefab root must carry an IPunInstantiateMagicCallback component, or
            // GetComponent returns null and this call throws.
            instancedObj.GetComponent<IPunInstantiateMagicCallback>().OnPhotonInstantiate(instancedObj.GetPhotonView().InstantiationData, instantiationData);
            // Returns null both when the root has no AbstractCloneStarObject and when the one
            // found is not a T.
            return instancedObj.TryGetComponent(out objectRef) ? objectRef as T : null;
        }

        /// <summary>
        /// Acts only for the Empty GUID, and only when the caller gave no Level entry. For example,
        /// level index 3 with seed 42 stores 3 * 10000 + 42 = 30042, and a missing level stores
        /// just 30000.
        /// </summary>
        public static void CheckForLevelUpdate(GUIDUnion guid, ref Dictionary<byte, object> instantiationData)
        {
            if (!guid.Equals(GUIDUnion.Empty)) return;

            // Creates the dictionary when the caller passed null; because the parameter is ref,
            // the caller sees the new dictionary.
            instantiationData ??= new Dictionary<byte, object>();

            if (!instantiationData.ContainsKey((byte)InstantiationPriority.Level))
            {
                int levelGUID = PlayfabJsonData.SerializableLevel.CurrentLevelIndex * 10000;
                Level lvl = LevelsProgressionManager.GetLevel(PlayfabJsonData.SerializableLevel.CurrentLevelIndex);
                if (lvl != null) levelGUID += (int)lvl.GenerationSeed;
                    
                instantiationData.Add((byte)InstantiationPriority.Level, levelGUID);
            }
        }
        
        public static AbstractCloneStarObject InstantiateSpaceObjectByGUID(GUIDUnion guid, Vector3 worldPos, Quaternion rot, System.Collections.Generic.Dictionary<byte, object> instantiationData = null)
        {
            // An out-of-range GUID is only logged; instantiation still goes ahead.
            if (guid < new GUIDUnion(1000000) || guid >= new GUIDUnion(20000000)) 
                AppLog.LogError("[Object Factory Debug] GUID Not in range" + guid);
            
            CheckForLevelUpdate(guid, ref instantiationData);
            
            AbstractCloneStarObject objectRef = null;
            var instancedObj = PhotonNetwork.Instantiate(guid.ToResourceName(), worldPos, rot);
            instancedObj.GetComponent<IPunInstantiateMagicCallback>().OnPhotonInstantiate(instancedObj.GetPhotonView().InstantiationData, instantiationData);
            
            return instancedObj.TryGetComponent(out objectRef) ? objectRef : null;
        }

        /// <summary>
        ///     The game object guid should point to Photon Path Assets only.
        /// If it's not? Use NetworkNode.Instantiate for now.
        /// </summary>
        public static GameObject InstantiateResourceAssetByGUID(GUIDUnion guid, Vector3 worldPos, Quaternion rot,
          System.Collections.Generic.Dictionary<byte, object> instantiationData = null)
        {
            CheckForLevelUpdate(guid, ref instantiationData);
            
            return PhotonNetwork.Instantiate(guid.ToResourceName(), worldPos, rot);
        }

        /// <summary>
        /// Builds a fresh dictionary holding the new view id under PhotonViewId and the current
        /// player level's generation seed under Level. It re-keys every caller value under Shared,
        /// dropping the caller's own keys. It then enqueues the request and returns the callback
        /// holder without instantiating anything.
        /// </summary>
        public static InstantiationCallback QueuedInstantiateSpaceObject(GUIDUnion guid, Vector3 worldPos, Quaternion rot,
              System.Collections.Generic.Dictionary<byte, object> instantiationData = null)
        {
            var id = photonViewId++;
            var istanceData = new Dictionary<byte, object>();
            istanceData.Add((byte) InstantiationPriority.PhotonViewId, id);
            // GetLevel must return a level for the stored level key, since GenerationSeed is read
            // from its result directly.
            istanceData.Add((byte) InstantiationPriority.Level, LevelsProgressionManager.GetLevel((int)PlayFabInfo.GetPlayerData(GameObjects.GameKeys.level_key).Value).GenerationSeed);
                
            if (instantiationData != null)
                foreach (var value in instantiationData.Values) istanceData.Add((byte) InstantiationPriority.Shared, value);
            
            var instCallback = new InstantiationCallback();

            instantiationQueue.Enqueue(new ToInstantiateObject
            {
                Guid = guid,
                WorldPos = worldPos,
                Rot = rot,
                InstantiationData = istanceData,
                Callback = instCallback
            }); 
            
            return instCallback;
        }

        /// <summary>
        /// Handles at most one request per call and does nothing on an empty queue, so callers pace
        /// spawning by how often they call it.
        /// </summary>
        public static void InstantiateNextObject()
        { 
            if (instantiationQueue.Count <= 0)
                return;

            var toInstantiate = instantiationQueue.Dequeue();

            AbstractCloneStarObject newInstance;

            // GUIDs below 400000 take the space-object path; all others take the resource-asset
            // path and are read back with TryGetComponent.
            if(toInstantiate.Guid  < new GUIDUnion(400000))
            {
                newInstance = InstantiateSpaceObjectByGUID(toInstantiate.Guid, toInstantiate.WorldPos, toInstantiate.Rot,
                   toInstantiate.InstantiationData);
            }
            else
            {
                var assetInstance = InstantiateResourceAssetByGUID(toInstantiate.Guid, toInstantiate.WorldPos, toInstantiate.Rot,
                    toInstantiate.InstantiationData);
                // newInstance stays null when the asset has no AbstractCloneStarObject.
                assetInstance.TryGetComponent(out newInstance);
            }

            // The callback fires even when newInstance is null, so handlers must accept null.
            toInstantiate.Callback.OnInstantiated?.Invoke(newInstance);
        }

        public static void ClearSpawnQueue()
        {
            // Requests dropped here never fire their callbacks.
            instantiationQueue.Clear();
        }

        /// <summary>
        ///     Instantiate a GameObject via resource path. (Should not contain CloneStarObject or
        ///     PhotonView)
        /// </summary>
        public static GameObject InstantiateSimpleGameObject(string objectPath)
        {
            // Loads the prefab from Resources and places a local copy, made with
            // Object.Instantiate rather than PhotonNetwork, at the origin with no rotation.
            var prefab = (GameObject) Resources.Load(objectPath);

            return Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
        }
        
        /// <summary>
        /// Post-increment: with photonViewId at 5, the getter returns 5 and leaves 6, so each read
        /// uses up an id.
        /// </summary>
        public static int GetNewPhotonViewId { get => photonViewId++; }

        /// <summary>
        /// Logs two errors naming the object's root path for each PhotonView on go whose sibling
        /// lookup finds a match; it never removes or changes components.
        /// </summary>
        public static void ValidateNoPhotonViews(GameObject go)
        {
            var vals = go.GetComponents<Component>().Where(c => c.GetType() == typeof(PhotonView)).ToArray();

            for (var i = 0; i < vals.Length; i++)
            {
                var difCompAttached = vals[i].GetComponents(typeof(Component)).SingleOrDefault(c => c.GetType() != typeof(PhotonView) && vals[i].GetType() == c.GetType());
                if (difCompAttached == null) continue;
                AppLog.LogError("Using CloneStar objects from the factory is unsupported due to double Photon Views.");
                AppLog.LogError("Source gameObject: " + go.GetPathToRoot());
            }
        }

        /// <summary>
        /// Destroys only the InstantiationNode views this client owns. FindObjectsOfType skips
        /// inactive objects, so nodes on inactive GameObjects are left in place.
        /// </summary>
        public static void DestroyAll()
        {
            foreach (var instantiationNode in FindObjectsOfType<InstantiationNode>())
            {
                if(instantiationNode.PhotonViewRef.IsMine)
                    instantiationNode.PhotonViewRef.Destroy();
            }
        }
    }
}
