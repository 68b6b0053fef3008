/*
 * Colours a carried modifier by its rarity. On Start it looks up the material for the model's
 * rarity in raritySetups and puts that material on every mesh renderer under the actor.
 */
namespace Client.Ship.Actor
{
    using SYSALIN.Client.Ship.Objects;
    using SYSALIN.Ship.Object;
    using Gameplay.CompositeWeapons;
    using System.Linq;
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class ModifierCarryableActor : AbstractCarryableObjectActor<CarryableMod>
    {
        [SerializeField]
        public RaritySetup[] raritySetups;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Start()
        {
            base.Start();
 
            this.InitializeRarityMaterial();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeRarityMaterial()
        {
            var actorMeshRenderers = GetComponentsInChildren<MeshRenderer>();

             // First throws when no setup has that rarity. A matching setup with no material set
             // reaches the exception below instead.
             var mat = this.raritySetups.First(x => x.Rarity.Equals(this.OwningObject.Info.Rarity)).Material;

            if (mat == default)
            {
                throw new Exception("Material konnte nicht geladen werden");
            }

            foreach (var actorMeshRenderer in actorMeshRenderers)
            {
                actorMeshRenderer.material = mat;
            }
        }

        /// <summary>
        /// One inspector entry pairing a rarity with the material used for it. When several entries
        /// share a rarity, the first one wins.
        /// </summary>
        [Serializable]
        public class RaritySetup
        {
            [SerializeField]
            public RarityType rarity;

            [SerializeField]
            public Material material;

            public RarityType Rarity { [MethodImpl(MethodImplOptions.NoInlining)] get => this.rarity; }
            public Material Material { [MethodImpl(MethodImplOptions.NoInlining)] get => this.material; }
        }
    }
}
