/*
 * Describes a cell module tagged with a category. Its context info lives on the module itself, not
 * on the def.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Ship.Modules;
using UnityEngine;

namespace ResourceAssets
{
    [System.Serializable]
    public class ModuleDef : ResourceAssetDef<CellModule>, IPresentableResourceAsset, System.IComparable<ModuleDef>
    {
        public ECategory Category;

        public IResourceAssetContextInfo ContextInfo
        {
            get => resource.ContextInfo;
            // Writes through to the module, so the change is shared by everything using that
            // module.
            set => resource.ContextInfo = value;
        }

        public bool DisplayAsFirstItem => false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ModuleDef other)
        {
            // Orders by the category's enum value.
            return Category.CompareTo(other.Category);
        }
    }

}
