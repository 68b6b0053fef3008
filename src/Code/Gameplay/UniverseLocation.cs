/*
 * Base for location assets: a lock flag, the asset GUID exposed as ContainerGuid for the
 * self-referencing resource asset interface, and the asset name used as the display name.
 */
using ResourceAssets;
using UnityEngine;
using UnityEngine.Scripting.APIUpdating;
using Object = UnityEngine.Object;

namespace Code.Gameplay
{
    public abstract class UniverseLocation : ScriptableObject, ISelfReferencingResourceAsset
    {
        public bool IsLocked;
        [SerializeField] public GUIDUnion assetGuid; // grandfathered in, just keep serializing with the same name
        
        public GUIDUnion ContainerGuid
        {
            get => assetGuid;
            set => assetGuid = value;
        }
        
        public string DisplayName => name;
    }
}
