/*
 * Plays the loot-box reveal. Awake records which materials of the emissive and glow renderers can
 * be recoloured. Reveal fires the animator trigger, tints the VFX and those materials, and stores
 * a callback that LootboxOpened invokes. Skip sets the same trigger at a very high speed, and Stop
 * drops the callback and resets the animator and VFX. Two helpers switch whole objects on or off,
 * or only their mesh renderers.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using DG.Tweening;
using ToolClasses;
using UnityEngine;
using UnityEngine.VFX;
using VFX;
using RSG.Promises;

namespace SYSALIN.Rewards
{
    public partial class RewardItemLootBoxAnimator : Singleton<RewardItemLootBoxAnimator>
    {
        #region Fields

        [SerializeField]
        public Animator animator;

        [SerializeField]
        public MeshRenderer[] surfaceRenderes;

        [SerializeField]
        public MeshRenderer[] emissiveRenderes;

        [SerializeField]
        [Range(0.1f, 5)]
        public float emissiveIntensity;

        [SerializeField]
        public MeshRenderer[] glowRenderes;

        [SerializeField]
        [Range(0.1f, 5)]
        public float glowIntensity;

        [SerializeField]
        public VisualEffect vfxOpenGlow;

        [SerializeField]
        public List<GameObject> activeToggledObjects;

        [SerializeField]
        public List<GameObject> renderingToggledObjects;

        /// <summary>
        /// Hashed once, so Reveal and Skip set the trigger without hashing the string on every
        /// call.
        /// </summary>
        public static readonly int RevealId = Animator.StringToHash("Reveal");

        public bool _IsInitialized = false;

        public List<RendererSourceData> _emissiveMaterialData;

        public List<RendererSourceData> _glowMaterialData;

        /// <summary>
        /// Set by Reveal and cleared by Stop, so a Stop that comes before LootboxOpened means the
        /// callback never runs.
        /// </summary>
        public Action finishCallback;

        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            base.Awake();

            InitializeMaterials();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reveal(Color boxColor, Color rewardColor, Action finishCallback)
        {
            // Speed goes back to 1 because Skip leaves it at 999999.
            animator?.SetFloat("Speed", 1);
            animator?.SetTrigger(RevealId);

            vfxOpenGlow?.SetVector3("RockColor", (Vector4)boxColor);
            this.finishCallback = finishCallback;

            // The null checks matter because these lists stay null until InitializeMaterials has
            // run from Awake.
            _emissiveMaterialData?.Each(x => x.ChangeMaterialsColour((Vector4)rewardColor, true));
            _glowMaterialData?.Each(x => x.ChangeMaterialsColour((Vector4)rewardColor, true));
            vfxOpenGlow?.ResetIntensity();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeMaterials()
        {
            // Black colours are ignored when collecting emissive materials but kept for glow
            // materials.
            _emissiveMaterialData = StoreMaterialIndexes(emissiveRenderes, true);
            _glowMaterialData = StoreMaterialIndexes(glowRenderes, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<RendererSourceData> StoreMaterialIndexes(MeshRenderer[] renderers, bool ignoreBlackColor)
        {
            // The flag is set before the loop, so it is true even when the array is empty.
            _IsInitialized = true;

            List<RendererSourceData> result = new();
            for (var i = 0; i < renderers.Length; i++)
            {
                var data = VfxHelpers.GetMaterialRendererData(renderers[i], ignoreBlackColor);
                // Renderers that yield no material data are dropped, so both lists hold only
                // renderers that can be recoloured.
                if (data.MaterialSourceDatas.Count > 0)
                {
                    result.Add(data);
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LootboxOpened()
        {
            finishCallback?.Invoke();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Skip()
        {
            // The trigger starts the reveal, and the huge Speed then runs it almost instantly.
            animator?.SetTrigger(RevealId);
            animator?.SetFloat("Speed", 999999);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            // Clearing the callback first means a later LootboxOpened call does nothing.
            finishCallback = null;
            animator?.SetFloat("Speed", 1);
            animator?.SetTrigger("Reset");
            vfxOpenGlow?.Stop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleActive(bool enabled)
        {
            activeToggledObjects?.Each(x => x.SetActive(enabled));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToggleRendering(bool enabled)
        {
            // GetComponentsInChildren also includes each object's own MeshRenderer, and the
            // objects themselves stay active.
            renderingToggledObjects?.Each(x => x.GetComponentsInChildren<MeshRenderer>().Each(r => r.enabled = enabled));
        }

        #endregion
    }
}
