using SYSALIN.Utils;
using ResourceAssets;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Repair;
using SYSALIN.Space;
using UnityEngine;
using UnityEngine.Serialization;
#if UNITY_EDITOR
#endif

namespace SYSALIN.Client.Utils
{
    [Serializable]
    public partial class CsObjectReference
       
    {
        [SerializeField]
        public Comparison compareMethod = Comparison.None;

        [CloneStarObjectPicker]
        [SerializeField]
        public ResourceAssets.CloneStarObjectRef orbitObjectRef;

        [TypeReferences.ClassExtends(typeof(IBaseObject), AllowAbstract = true)]
        [SerializeField]
        public TypeReferences.ClassTypeReference type;

        [FormerlySerializedAs("tag")] [SerializeField]
        public Gameplay.Tags.CsTag csTag;

        [SerializeField]
        public int faction;


        public bool IsInstanceOf(ISelfReferencingResourceAsset asset)
        {

            if (compareMethod == Comparison.Prefab && !orbitObjectRef.IsEmpty())
            {
                return orbitObjectRef.TargetGuid == asset.Guid.ToNetworkHack();
            }

            if (compareMethod == Comparison.Type && type != null)
            {
                if (asset is ICsObjectDef objectDef)
                    return type.TypeMatch(objectDef.Type);
            }

            return false;
        }

        /// <summary>
        /// Returns true if the given object GUID is a match for this reference, according to this reference's logic.
        /// </summary>
        public bool IsInstanceOf(GUIDUnion objectGuid)
        {
            if (compareMethod == Comparison.Prefab && !orbitObjectRef.IsEmpty())
            {
                return orbitObjectRef.TargetGuid == objectGuid;
            }

            if (compareMethod == Comparison.Type && type != null)
            {                
                return type.TypeMatch(ResourceAssetRegistry.GetReferenceObjectDef(this.orbitObjectRef)?.Type);
            }

            return false;
        }

        /// <summary>
        /// Returns a comparison object that will return true for the given object name.
        /// Used a lot in tests.
        /// </summary>
        public static CsObjectReference FromName(string objectName)
        {
#if UNITY_EDITOR
            var def = ResourceAssetRegistry.All(typeof(CloneStarObjectDef))
                .Cast<CloneStarObjectDef>()
                .First(x => x.ObjectName == objectName);
#else
            var def = CloneStarObjectContainer.Instance?.Assets.FirstOrDefault(x => x.ObjectName == objectName);
#endif

            if (def is null)
                throw new Exception($"Invalid CloneStarObjectDef name: {objectName}");

            return new CsObjectReference
            {
                orbitObjectRef = new ResourceAssets.CloneStarObjectRef { guid = def.GUID },
            };
        }

        /// <summary>
        /// Returns a comparison object that will return true for any object whose type
        /// matches the type provided
        /// Used a lot in tests.
        /// </summary>
        public static CsObjectReference FromType(Type type)
        {
            return new CsObjectReference
            {
                compareMethod = Comparison.Type,
                type = new TypeReferences.ClassTypeReference(type),
            };
        }

        public static CsObjectReference ForNone()
        {
            return new CsObjectReference
            {
                compareMethod = Comparison.None,
            };
        }

        public static CsObjectReference ForAny()
        {
            return new CsObjectReference()
            {
                compareMethod = Comparison.Any
            };
        }

        public bool HasValue()
        {
            switch (compareMethod)
            {
                case Comparison.None:
                    return false;
                case Comparison.Type:
                    return type != null;
                case Comparison.Prefab:
                    return !orbitObjectRef.IsEmpty();
                case Comparison.Tag:
                    return csTag != null;
                case Comparison.Any:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Trivial to string method for logging.
        /// </summary>
        public override string ToString()
        {
            switch (compareMethod)
            {
                case Comparison.None:
                {
                    return "None";
                }
                case Comparison.Type:
                {
                    return type?.Type != null? type.Type.Name : "None";
                }
                case Comparison.Prefab:
                {

                    return $"[{orbitObjectRef.TargetGuid}]";
                }
                case Comparison.Tag:
                {
                    return $"[{csTag?.Name ?? "No Tag"}]";
                }
                case Comparison.Faction:
                {
                    return $"[{(Faction)faction}]";
                }
                case Comparison.Any:
                {
                    return "Any";
                }
            }

            return "None -- this shouldn't happen";


        }

        /// <summary>
        /// An extra test the objects a scenario action picks through this reference must pass (for
        /// example only damageable objects); null accepts every match.
        /// </summary>
        [NonSerialized]
        public Func<OrbitObject, bool> FilterMethod;

        public bool PassesFilter(OrbitObject orbitObject) => FilterMethod == null || FilterMethod(orbitObject);

        /// <summary>
        /// The prefab object the reference names by prefab; null for the other comparisons.
        /// </summary>
        public AbstractCloneStarObject LinkedObject =>
            compareMethod == Comparison.Prefab && orbitObjectRef != null ? orbitObjectRef.GetValue<AbstractCloneStarObject>() : null;

        /// <summary>
        /// The object archetype the reference stands for (its linked prefab object).
        /// </summary>
        public AbstractCloneStarObject CsObject => LinkedObject;

        /// <summary>
        /// The asset the reference names by prefab (its definition's item data); null for the other
        /// comparisons or an unknown guid.
        /// </summary>
        public object ItemData =>
            compareMethod == Comparison.Prefab && orbitObjectRef != null ? GUIDUnion.GetAssetFromGUID(orbitObjectRef.GUID) : null;

        /// <summary>
        /// A reference to the object with that asset guid (a prefab comparison).
        /// </summary>
        public static implicit operator CsObjectReference(GUIDUnion guid)
        {
            return new CsObjectReference
            {
                compareMethod = Comparison.Prefab,
                orbitObjectRef = new CloneStarObjectRef { guid = guid }
            };
        }

        [Serializable]
        public enum Comparison
        {
            None = 0,
            Type = 1,
            Prefab = 2,
            Tag = 3,
            Faction = 4,
            Any = 5
        }

       

    }
}
