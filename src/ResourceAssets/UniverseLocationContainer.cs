/*
 * Holds the universe location defs and returns the context info of the def with a given GUID. It
 * scans in order and gives null when no def matches.
 */
using System.Runtime.CompilerServices;
using Code.Gameplay;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "UniverseLocationContainer", menuName = "CG/Containers/UniverseLocation")]
    public class UniverseLocationContainer : ResourceAssetContainer<UniverseLocationContainer, UniverseLocation, UniverseLocationDef>, IContextInfoDataContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid)
        {
            for (int i = 0; i < Assets.Length; i++)
            {
                if (Assets[i].GUID == guid)
                {
                    return Assets[i].ContextInfo;
                }
            }

            return null;
        }
    }
}
