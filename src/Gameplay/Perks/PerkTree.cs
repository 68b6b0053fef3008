/*
 * A ScriptableObject holding an ordered list of perk buff references and its own GUID.
 * ContainerGuid reads and writes that same field for the self-referencing asset interface, and
 * DisplayName is the GUID as text.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ResourceAssets;
using UI.Token;
using UnityEngine;

namespace Gameplay.Perks
{
    [System.Serializable]
    [CreateAssetMenu(menuName = "SYSALIN/Player Profile/Perk")]
    public class PerkTree : ScriptableObject, ISelfReferencingResourceAsset {
        [SerializeField]
        public GUIDUnion assetGuid;
        public List<PerkBuffRef> Perks;

        #region Properites
        public GUIDUnion ContainerGuid {
            [MethodImpl(MethodImplOptions.NoInlining)] get => assetGuid;
            [MethodImpl(MethodImplOptions.NoInlining)] set => assetGuid = value;
        }
        
        public string DisplayName {
            [MethodImpl(MethodImplOptions.NoInlining)] get => assetGuid.ToString();
        }
        #endregion
    }
}
