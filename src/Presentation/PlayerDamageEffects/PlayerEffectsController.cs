/*
 * Turns player damage into timed post-processing effects on the Volume attached to this object.
 * Awake pulls each override out of the volume profile and wraps it in a per-effect controller. A
 * hit's damage type is mapped through DamageTypesEffectsTable to an effect type. The entries
 * configured for that type in PlayerDamageEffectTable are each routed by their class to the
 * matching controller's profile list. Update then ticks every controller once per frame, which
 * fades and removes expired profiles and writes the current values into the volume.
 */
using BufferedEvents.Impacts;
using Gameplay.Damage;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.Rendering.HighDefinition;
using Color = UnityEngine.Color;
using ColorAdjustments = UnityEngine.Rendering.HighDefinition.ColorAdjustments;
using Random = UnityEngine.Random;

namespace Presentation.PlayerDamageEffects
{
    public partial class PlayerEffectsController : SerializedMonoBehaviour
    {
        /// <summary>
        /// Damage types missing from this table produce no effect.
        /// </summary>
        [SerializeField] public Dictionary<DamageType, PlayerPostEffectsType> DamageTypesEffectsTable;
        /// <summary>
        /// Set in Awake, so the most recently awakened controller is the one reachable through it.
        /// </summary>
        public static PlayerEffectsController Instance { get; set; }

        //Post Controllers
        public PostEffectControllerBloom _bloomController;
        public PostEffectControllerBlur _blurController;
        public PostEffectControllerGlitch _glitchController;
        public PostEffectControllerGrayScale _grayScaleController;
        public PostEffectControllerColor _colorController;
        public PostEffectControllerFilmGrain _filmGrainController;

        /// <summary>
        /// Taken from this object in Awake; the override fields below stay null for any override
        /// the profile does not contain.
        /// </summary>
        public Volume _volume;
        public ColorAdjustments _grayScale;
        public DepthOfField _blur;
        public Bloom _bloom;

        public Kino.PostProcessing.Glitch _glitch;
        public ColorAdjustments _colorAdjustments;
        public FilmGrain _filmGrainAdjustments;

        public CustomCharacterHealth _customCharacterHealth;

        #region Initialization

        public void Awake()
        {
            _volume = GetComponent<Volume>();
            _volume.profile.TryGet<ColorAdjustments>(out _grayScale);
            _volume.profile.TryGet<DepthOfField>(out _blur);
            _volume.profile.TryGet<Bloom>(out _bloom);
            _volume.profile.TryGet<Kino.PostProcessing.Glitch>(out _glitch);
            _volume.profile.TryGet<ColorAdjustments>(out _colorAdjustments);
            _volume.profile.TryGet<FilmGrain>(out _filmGrainAdjustments);

            _customCharacterHealth = GetComponent<CustomCharacterHealth>();
            // The missing component is only logged, and initialization carries on without it.
            if (_customCharacterHealth == null) Debug.LogError("CustomCharacterHealth not found on game object");

            Instance = this;

            //Initial Setup
            _colorController = new PostEffectControllerColor(_colorAdjustments);
            _filmGrainController = new PostEffectControllerFilmGrain(_filmGrainAdjustments);
            _grayScaleController = new PostEffectControllerGrayScale(_grayScale);
            // Blur and bloom controllers receive their override through a field initializer rather
            // than a constructor.
            _blurController = new PostEffectControllerBlur { _blur = _blur };
            _bloomController = new PostEffectControllerBloom { _bloom = _bloom };
            _glitchController = new PostEffectControllerGlitch(_glitch);
        }

        public void OnDestroy()
        {
        }

        #endregion

        #region Unity Methods

        public void Update()
        {
            // Each controller is ticked every frame even with no attached profiles; for blur that
            // resets the gaussian start to 0 each frame.
            _grayScaleController.Update();
            _blurController.Update();
            _bloomController.Update();
            _glitchController.Update();
            _colorController.Update();
            _filmGrainController.Update();
        }

        #endregion

        public void OnDamageTaken(DamageType damageType, ImpactSize impactSize)
        {
            // Unmapped damage types return quietly; mapped ones activate every entry configured
            // for that effect type.
            if (!DamageTypesEffectsTable.TryGetValue(damageType, out PlayerPostEffectsType effectType)) return;
            ActivateEffects(effectType);
        }

        public void ActivateEffects(PlayerPostEffectsType postEffectsType)
        {
            // Only the first table entry whose Type matches is used; later entries with the same
            // type are ignored.
            var effectConfigs = PlayerDamageEffectTable.GetTable().Entries
                .FirstOrDefault(e => e.Type == postEffectsType);
            if (effectConfigs != null)
            {
                foreach (var effectConfig in effectConfigs.Effects)
                {
                    ActivateProfile(effectConfig);
                }
            }
            else
            {
                Debug.LogError("Player Effects Configs not found");
            }
        }

        /// <summary>
        /// Picks the controller by the runtime class of the profile and wraps the profile in a new
        /// active record with intensity multiplier 1. It attaches the record and returns it, so a
        /// caller can scale it or switch it off through IsActive. A null profile throws
        /// NullReferenceException, and a class with no branch here throws NotSupportedException.
        /// </summary>
        public ActivePostEffectProfile ActivateProfile(PostEffectProfileProperty profile)
        {
            if (profile == null) throw new NullReferenceException();
            else if (profile is PostEffectProfileColor color)
            {
                var activePost = new PostEffectControllerColor.ActivePostEffectProfileColor(color);
                _colorController.AttachProfile(activePost);
                return activePost;
            }
            else if (profile is PostEffectProfileFilmGrain grain)
            {
                var activePost = new PostEffectControllerFilmGrain.ActivePostEffectProfileFilmGrain(grain);
                _filmGrainController.AttachProfile(activePost);
                return activePost;
            }
            else if (profile is PostEffectProfileGrayScale gScale)
            {
                var activePost = new PostEffectControllerGrayScale.ActivePostEffectProfileGrayScale(gScale);
                _grayScaleController.AttachProfile(activePost);
                return activePost;
            }
            else if (profile is PostEffectProfileBlur blur)
            {
                // Blur and bloom need no extra state, so they use the generic record directly.
                var activePost = new ActivePostEffectProfile<PostEffectProfileBlur>(blur);
                _blurController.AttachProfile(activePost);
                return activePost;
            }
            else if (profile is PostEffectProfileBloom bloom)
            {
                var activePost = new ActivePostEffectProfile<PostEffectProfileBloom>(bloom);
                _bloomController.AttachProfile(activePost);
                return activePost;
            }
            else if (profile is PostEffectProfileGlitch glitch)
            {
                var activePost = new PostEffectControllerGlitch.ActivePostEffectProfileGlitch(glitch);
                _glitchController.AttachProfile(activePost);
                return activePost;
            }
            else
            {
                throw new NotSupportedException("Post Effect Controller not setup");
            }
        }
    }
}
