/*
 * Wraps a MonoBehaviour and forwards context info to a component on the same object that
 * implements IPresentableResourceAsset.
 */
using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using UnityEngine;

using Sirenix.Serialization;

namespace ResourceAssets
{
    [System.Serializable]
    public partial class MonoBehaviourDef : ResourceAssetDef<MonoBehaviour>, IPresentableResourceAsset, System.IComparable<MonoBehaviourDef>
    {
        public readonly bool coy;
        #region IPresentableResourceAsset

        public IResourceAssetContextInfo ContextInfo
        {
            // Without such a component, the getter returns null and the setter does nothing.
            get => resource.TryGetComponent(out IPresentableResourceAsset pa) ? pa.ContextInfo : default(ContextInfo);
            set
            {
                if (resource.TryGetComponent(out IPresentableResourceAsset pa)) 
                    pa.ContextInfo = value;
            }
        }

        public bool DisplayAsFirstItem => false;

        #endregion

        #region IComparable

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(MonoBehaviourDef other)
        {
            // Compares the readonly bool field, where false sorts before true.
            return coy.CompareTo(other.coy);
        }

        #endregion
    }
}
