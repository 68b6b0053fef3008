using System;
using System.Runtime.CompilerServices;
using Client.Player.Interactions;
using Code.Gameplay;

namespace ResourceAssets
{
    [Serializable]
    public class UniverseLocationDef : ResourceAssetDef<UniverseLocation>,
        IComparable<UniverseLocationDef>
    {
        [UnityEngine.SerializeField] public ContextInfo contextInfo = new ContextInfo();

        public IResourceAssetContextInfo ContextInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => contextInfo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }

        /// <summary>
        /// Always 1, so sorting leaves no defined order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(UniverseLocationDef other)
        {
            return 1;
        }
    }
}
