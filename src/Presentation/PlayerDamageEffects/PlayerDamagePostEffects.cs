using System;
using UnityEngine;

namespace Presentation.PlayerDamageEffects
{
    /// <summary>
    /// Holds the screen-effect materials of the player's post effects, one per
    /// PlayerPostEffectsType.PlayerEffectType in the enum's order, and shares them through
    /// AllMaterials once the component wakes.
    /// </summary>
    public class PlayerDamagePostEffects : MonoBehaviour
    {
        [SerializeField] public Material[] materials = Array.Empty<Material>();

        public static Material[] AllMaterials { get; private set; } = Array.Empty<Material>();

        public void Awake()
        {
            AllMaterials = materials ?? Array.Empty<Material>();
        }
    }
}
