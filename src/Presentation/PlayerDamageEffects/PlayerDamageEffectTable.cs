using System;
using System.Collections.Generic;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Which post effects each kind of player damage effect starts, one entry a kind.
    /// </summary>
    [CreateAssetMenu(fileName = "PlayerDamageEffectTable", menuName = "CG/Data Tables/Player Damage Effect Table")]
    public class PlayerDamageEffectTable : DataTable<PlayerDamageEffectTable>
    {
        /// <summary>
        /// The effects one kind starts together.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public PlayerPostEffectsType Type;
            [SerializeReference] public List<PostEffectProfileProperty> Effects = new List<PostEffectProfileProperty>();
        }

        public List<Entry> Entries = new List<Entry>();
    }
}
