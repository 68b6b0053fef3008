/*
 * Base component for networked game objects that pairs each object with a PhotonView and keeps it
 * in the ObjectRegistry while it lives. Awake runs once, caches the transform and instance id, and
 * removes the component at once if the GameObject has no PhotonView. Start registers the object,
 * and OnDestroy unregisters it and hands objects that Photon did not instantiate at runtime back
 * to AssetService. Removal goes through the Destroy RPC, which only the owning client carries out,
 * while subclasses override the virtual hooks.
 */
using Cinemachine;
using SYSALIN.Utils;
using ExitGames.Client.Photon;
using SYSALIN.Network;
using SYSALIN.Objects;
using Client.Player.Interactions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Photon.Pun;
using ResourceAssets;
using UnityEngine;
using UnityEngine.Serialization;
using Logger = SYSALIN.Debug;
using Object = UnityEngine.Object;
using SYSALIN.Client.Player.Interactions;

namespace SYSALIN
{
    public abstract partial class AbstractCloneStarObject : MonoBehaviourPun, IPunObservable, ICloneStarObject, ISelfReferencingResourceAsset, IStoresExtraData, IContextInfoItem
    {
        public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();
        /// <summary>
        /// What the object costs to print or buy; lists of assets sort by it.
        /// </summary>
        [SerializeField] public int cost;
        public string prefabPath;
        public bool IsBeingDestroyed { get; set; }
        public bool DestroyRequested { get; set; }
        public bool IsActive => !IsDestroyed && isActiveAndEnabled;
        /// <summary>
        /// Unity's overloaded bool conversion makes !this true once the component has been
        /// destroyed, even while a C# reference to it is still held.
        /// </summary>
        public bool IsDestroyed => !this;
        /// <summary>
        /// With no PhotonView the object counts as local, so code gated on IsMine still runs for
        /// plain scene objects.
        /// </summary>
        public virtual bool IsMine => !photonView || photonView.IsMine;
        /// <summary>
        /// Backed by the cache filled in Awake, so Transform is null and WorldPosition or
        /// WorldRotation throw if used before Awake has run.
        /// </summary>
        public Transform Transform => _transform;
        public GameObject GameObject => gameObject;
        public int ViewID => photonView.ViewID;
        public int InstanceID => _instanceID;
        
        public bool _primaryFlag = false;
        public bool _secondaryFlag = false;
        
        public bool _hasBeenAwake = false;
        public Transform _transform;
        
        public int _instanceID;

        [FormerlySerializedAs("ContainerGUID")] public GUIDUnion assetGuid;
        public JObject _extraData = null;
        public string Identifier => name;

        public virtual bool SerializeExtraData => false;
        public virtual JObject ExtraJData
        {
            get { return null; }
            set { return; }
        }

        /// <summary>
        /// The asset guid the object was made from.
        /// </summary>
        public GUIDUnion GetGuid() => assetGuid;

        /// <summary>
        /// Reads and writes the same assetGuid field as GetGuid, so both names always agree.
        /// </summary>
        public GUIDUnion ContainerGuid
        {
            get { return assetGuid; }
            set { assetGuid = value; }
        }

        public virtual string DisplayName => gameObject.name;
        public virtual bool PersistantObject => false;
        public virtual ContextInfoViewModel ContextInfo => default;
        /// <summary>Rarity shown in the object's context info; objects without one are None.</summary>
        public virtual SYSALIN.Ship.Object.RarityType Rarity => SYSALIN.Ship.Object.RarityType.None;

        public virtual Vector3 WorldPosition
        {
            get { return Transform.position; }
            set { Transform.position = value; }
        }
        
        public virtual Quaternion WorldRotation
        {
            get { return Transform.rotation; }
            set { Transform.rotation = value; }
        }
        
        #region MonoBehaviour Life Cycle
        public virtual void Awake()
        {
            // A second Awake call only logs and returns, so the cached transform and instance id
            // keep their first values.
            if (_hasBeenAwake)
            {
                Logger.LogWarning("ooo Has already been awake!");
                return;
            }
            
            _hasBeenAwake = true;
            _transform = transform;
            _instanceID = GetInstanceID();
            
            if (!photonView)
            {
                // DestroyImmediate removes only this component, so the GameObject and its name are
                // still there for the error log that follows.
                Component.DestroyImmediate(this);
                Logger.LogError($"{nameof(AbstractCloneStarObject)} '{gameObject.name}' need references to PhotonView.");
            }
        }
        
        [PunRPC]
        public void Destroy()
        {
            // The flag is set before the ownership check, so it becomes true on every client that
            // receives the call, including ones that then refuse to destroy.
            DestroyRequested = true;
            
            if (!photonView.IsMine)
            {
                var realName = gameObject.name;
                Logger.LogWarning($"Illegal destroy operation '{realName}'!");
                return;
            }

            // Passing the GameObject resolves to UnityEngine.Object.Destroy rather than this
            // parameterless RPC; Unity removes the object at the end of the frame and then calls
            // OnDestroy.
            Destroy(gameObject);
        }

        public virtual void TriggerDestroyEffects()
        {

        }
        
        public virtual void OnDestroy()
        {
            if (ObjectRegistry.Instance != null)
            {
                ObjectRegistry.UnregisterObject(this);
            }
            if (!photonView.IsRuntimeInstantiated)
            {
                AssetService.ReturnInstancedAsset(this);
            }
        }
        
        public virtual void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {

        }
        
        /// <summary>
        /// Registers the object in the ObjectRegistry under its view id.
        /// </summary>
        public virtual void Start()
        {
            if (ObjectRegistry.Instance != null)
            {
                ObjectRegistry.RegisterObject(this);
            }
        }
        
        public virtual void OnDisable() { }
        public virtual void OnEnable() { }
        #endregion

        public override string ToString()
        {
            return $"{nameof(AbstractCloneStarObject)}-{name}";
        }
    }
}
