/*
 * Wraps a UniverseLocation with serialized context info; the defs implement IComparable but carry
 * no order among themselves.
 */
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
            // The cast passes null but throws InvalidCastException for any other
            // IResourceAssetContextInfo type.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => contextInfo = (ContextInfo)value;
        }

        /// <summary>
        /// All defs compare as equal (null sorts first), so sorting leaves no defined order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(UniverseLocationDef other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            return 0;
        }
    }
}
