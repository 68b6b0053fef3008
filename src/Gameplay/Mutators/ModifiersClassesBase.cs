/*
 * Spawn-time modifiers that change an orbit object passed to ApplyEffect. One merges its tag list
 * into the object's tags without duplicates. The other points every OrbitObjectDeathEffect under
 * the object, inactive ones included, at one shared array of death VFX prefabs. Each does nothing
 * when the target or its own configured array is null.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Space;
using VFX;
using ResourceAssets;
using Gameplay.Tags;


namespace Gameplay.Mutators
{

    [Serializable]
    public abstract class WeaponSpawnModifier : WeaponModifier
    {
    }



    [Serializable]
    public class OrbitObjectSpawnModifierAddTags : OrbitObjectSpawnModifier
    {
        public CsTag[]? TagsToAddToOrbitObject;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyEffect(OrbitObject? target)
        {
            if (target == null || TagsToAddToOrbitObject == null)
            {
                return;
            }
            // CsTags is an array, so the tags are rebuilt in a list and a new array is assigned
            // back; a null CsTags starts from empty. Example: existing {A, B} plus {B, C, null}
            // gives {A, B, C}.
            var tags = new System.Collections.Generic.List<CsTag>(target.CsTags ?? new CsTag[0]);
            foreach (CsTag tag in TagsToAddToOrbitObject)
            {
                if (tag != null && !tags.Contains(tag))
                {
                    tags.Add(tag);
                }
            }
            target.CsTags = tags.ToArray();
        }
    }

    [Serializable]
    public class OrbitObjectSpawnModifierReplaceDeathPrefab : OrbitObjectSpawnModifier
    {
        public HitVfxWithPositions[]? NewDeathVfxPrefabs;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ApplyEffect(OrbitObject? target)
        {
            if (target == null || NewDeathVfxPrefabs == null)
            {
                return;
            }
            // The true argument includes inactive children. Each effect receives the same array
            // reference, not a copy.
            foreach (OrbitObjectDeathEffect deathEffect in target.GetComponentsInChildren<OrbitObjectDeathEffect>(true))
            {
                deathEffect.DeathVfxPrefabs = NewDeathVfxPrefabs;
            }
        }
    }


}
