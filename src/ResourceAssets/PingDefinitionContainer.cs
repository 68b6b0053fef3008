/*
 * Holds the ping definition defs and answers two lookups by scanning Assets in order: the index of
 * a given PingDefinition, and the context info for a GUID.
 */
using System.Runtime.CompilerServices;
using UI.Ping;
using UnityEngine;

namespace ResourceAssets
{
    [CreateAssetMenu(fileName = "PingDefinitionContainer", menuName = "CG/Containers/PingDefinitionContainer")]
    public class PingDefinitionContainer : ResourceAssetContainer<PingDefinitionContainer, PingDefinition, PingDefinitionDef>, IContextInfoDataContainer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int FindIndexOf(PingDefinition pingDefinition)
        {
            // The first match is returned, so with duplicates the earlier index wins; -1 means the
            // definition is not held here.
            for (int i = 0; i < Assets.Length; i++)
            {
                if (Assets[i].Asset == pingDefinition)
                {
                    return i;
                }
            }

            return -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IResourceAssetContextInfo GetContext(GUIDUnion guid)
        {
            // A GUID with no entry yields null, which callers have to handle.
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
