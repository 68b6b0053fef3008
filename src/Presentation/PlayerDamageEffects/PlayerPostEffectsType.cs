/*
 * Asset listing post-effect properties; SerializeReference lets the list hold different subclasses
 * of the abstract PostEffectProfileProperty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    [CreateAssetMenu(fileName = "PlayerPostEffectsType", menuName = "ScriptableObjects/PlayerPostEffects")]
    public partial class PlayerPostEffectsType : ScriptableObject
    {
        [SerializeReference]
        public List<PostEffectProfileProperty> EffectPropertiesList;
    }
}
