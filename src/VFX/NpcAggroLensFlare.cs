/*
 * Drives a VisualEffect flare for an NPC ship according to the ship's alert state. Start records
 * the effect's scale and intensity as base values, zeroes the intensity and subscribes to the
 * parent InterceptorController's state changes; EvaluateNPCState feeds in AI states too. A state
 * change starts a coroutine that waits for aiInitialized, stops the tracked twinkles and starts
 * the fade, scale and blink coroutines of that state's TwinkleSetting. Once initialized, Update
 * rewrites scale and intensity every frame and darkens the flare when it is off screen or beyond
 * 400 units.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects.Controllers;
using Cinemachine;
using Gameplay.NPC.AI;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.VFX;

namespace VFX
{
    public class NpcAggroLensFlare : MonoBehaviour
    {
        /// <summary>
        /// A per-state recipe of three effects, each gated by its do-flag: a delayed scale change,
        /// a delayed fade and a repeating intensity set. The multipliers are fractions of the base
        /// scale or intensity.
        /// </summary>
        [Serializable]
        public class TwinkleSetting
        {
            [Header("Scale Down")]
            public bool doScale;
            public float scaleDelay;
            public float scaleDuration;
            [Range(0.0f, 1.0f)]
            public float scaleMultiplier;
        
            [Header("Fade Out")]
            public bool doFade;
            public float fadeDelay;
            public float fadeDuration;
            [Range(0.0f, 1.0f)]
            public float fadeMultiplier;
        
            [Header("Blink Loop")]
            public bool doBlink;
            public float blinkOnDuration;
            public float blinkOffDuration;
            [Range(0.0f, 1.0f)]
            public float blinkIntensityMultiplier;
        }

        // Unity property IDs
        public static readonly int ColorID     = Shader.PropertyToID("Color");
        public static readonly int IntensityID = Shader.PropertyToID("Intensity");
        public static readonly int ScaleID     = Shader.PropertyToID("Scale");
    
        /// <summary>
        /// When set, the on-screen scale is a fixed 0.75, and ScaleLens uses 0.75 as its base
        /// instead of the scale read from the effect at Start.
        /// </summary>
        [SerializeField] 
        public bool isLarge;
    
        [SerializeField] 
        public TwinkleSetting patrolStateSettings;
    
        [SerializeField] 
        public TwinkleSetting investigateStateSettings;
    
        [SerializeField] 
        public TwinkleSetting aggressiveStateSettings;

        [SerializeField] 
        public Transform pivot;
    
        [SerializeField] 
        public VisualEffect lensFlare;

        [SerializeField] 
        public float minJitter = 0.5f;
    
        [SerializeField] 
        public float maxJitter = 1.0f;

        [Header("Angle Visibility")]
        [SerializeField] 
        public float maxAngleVisibility = 28.4f;
    
        [SerializeField] 
        public AnimationCurve maxAngleCurve = new()
        {
            keys = new[]
            {
                new Keyframe(0f, 0.3f, 4.8f, 4.8f),
                new Keyframe(1f, 1f, 2.8f, 2.8f)
            },
            preWrapMode = WrapMode.Once,
            postWrapMode = WrapMode.Once
        };

        public InterceptorController _interceptorController;
        public NpcAI npcAI;
        public Camera _mainCamera;
    
        /// <summary>
        /// Intensity written at Start; it evaluates to zero, so the flare stays dark until Update
        /// or a twinkle writes a value.
        /// </summary>
        public float _initialIntensityValue;
        public float _wantedIntensityValue;
        public float _initialScaleValue;

        public Coroutine     _jitterCoroutine;

        private readonly List<Coroutine> _twinkleCoroutines = new();

        public NPCState currentNPCState;
        public bool aiInitialized = false;

        public void Start()
        {
            // Both base values must be read before the intensity is zeroed below, or
            // _wantedIntensityValue would capture zero.
            _initialScaleValue     = lensFlare.GetFloat(ScaleID);
            _wantedIntensityValue  = lensFlare.GetFloat(IntensityID);
            _initialIntensityValue = 0.0f / 1000.0f;
            
            _interceptorController = GetComponentInParent<InterceptorController>();
            _interceptorController.stateChanged += OnStateChanged;

            _mainCamera = Camera.main;

            lensFlare.SetFloat(IntensityID, _initialIntensityValue);
        }

        public void Update()
        {
            if (!aiInitialized)
                return;

            var dir = _mainCamera.transform.position - transform.position;
            var dist = dir.magnitude;
            // Inclusive test of the pivot's screen x and y against the pixel rectangle from (0, 0)
            // to (Screen.width, Screen.height).
            var scrSpace = _mainCamera.WorldToScreenPoint(pivot.position);
            var visibleOnScreen =
                scrSpace.x >= 0 &&
                scrSpace.y >= 0 &&
                scrSpace.x <= Screen.width &&
                scrSpace.y <= Screen.height;

            // Hidden case: intensity goes to zero and scale becomes base × 1200 / distance, e.g.
            // base 1 at 600 units gives 2.
            if (!visibleOnScreen || dist > 400)
            {
                lensFlare.SetFloat(ScaleID, _initialScaleValue * 1200.0f * (1 / dist));
                lensFlare.SetFloat(IntensityID, 0.0f);

                return;
            }

            lensFlare.SetFloat(ScaleID, isLarge ? 0.75f : _initialScaleValue);
            lensFlare.SetFloat(IntensityID, _wantedIntensityValue);
        }

        public void OnDestroy()
        {
            if (_interceptorController)
                _interceptorController.stateChanged -= OnStateChanged;
        }

        public void EvaluateNPCState(NPCState state)
        {
            // Only a change of state starts a coroutine; the stored state is updated either way.
            if (state != currentNPCState)
            {
                StartCoroutine(NPCStateChangeJitter(state));
            }

            currentNPCState = state;
        }
    
        public void OnStateChanged(InterceptorController.State state)
        {
            StartCoroutine(StateChangeJitter(state));
        }

        public IEnumerator NPCStateChangeJitter(NPCState state)
        {
            // The do-while waits for at least one end of frame even when aiInitialized is already
            // true, whereas StateChangeJitter can apply in the same frame.
            do
            {
                yield return new WaitForEndOfFrame();
            } while (!aiInitialized);
            
            // Each known state first stops the tracked twinkles, so the previous recipe ends
            // before the new one starts; other states change nothing.
            switch (state)
            {
                case NPCState.Patrol:
                {
                    StopCoroutines();
                    ApplyLensEffects(patrolStateSettings);
                } break;
                case NPCState.Investigate:
                {
                    StopCoroutines();
                    ApplyLensEffects(investigateStateSettings);
                } break;
                case NPCState.Aggressive:
                {
                    StopCoroutines();
                    ApplyLensEffects(aggressiveStateSettings);
                } break;
            }
        }

        public IEnumerator StateChangeJitter(InterceptorController.State state)
        {
            while (!aiInitialized)
            {
                yield return null;
            }
            
            switch (state)
            {
                case InterceptorController.State.InCombat:
                {
                    StopCoroutines();
                    ApplyLensEffects(aggressiveStateSettings);
                } break;
                case InterceptorController.State.OutOfCombat:
                {
                    StopCoroutines();
                    ApplyLensEffects(investigateStateSettings);
                } break;
                case InterceptorController.State.Destroyed:
                {
                    // stopAll ends every coroutine on this behaviour, pending state-change ones
                    // included, before the base scale and full intensity are restored.
                    StopCoroutines(true);

                    lensFlare.SetFloat(ScaleID, _initialScaleValue);
                    lensFlare.SetFloat(IntensityID, _wantedIntensityValue);
                } break;
            }
        }

        /// <summary>
        /// Writes this flare's world position and tint into VFX properties named by block index,
        /// e.g. index 2 sets FlareData2_WorldPosition and FlareData2_TintColor.
        /// </summary>
        public void ExtractLensFlareData(LensFlareDataSRP flareData, int dataBlockIndex)
        {
            var trans = transform;
            var position = trans.position;
        
            //World position
            lensFlare.SetVector3("FlareData" + dataBlockIndex + "_WorldPosition", position);
            //Color
            var color =  flareData.tintColor * flareData.brightness;
            // Multiplying a Color by brightness scales all four channels, alpha included: tint (1,
            // 0.5, 0, 1) at brightness 2 gives (2, 1, 0, 2).
            lensFlare.SetVector4("FlareData" + dataBlockIndex + "_TintColor", color);

        }
    
        public void ApplyLensEffects(TwinkleSetting setting)
        {
            if (!setting.doBlink)
            {
                // The assignment inside the call sets a disabled effect's multiplier to 1 on the
                // serialized setting, so it stays 1 until something changes it.
                Mathf.Clamp(setting.blinkIntensityMultiplier = 1, 1, 1);
            }

            if (!setting.doScale)
            {
                Mathf.Clamp(setting.scaleMultiplier = 1, 1, 1);
            }

            if (!setting.doFade)
            {
                Mathf.Clamp(setting.fadeMultiplier = 1, 1, 1);
            }
            
            // Fade and scale run side by side; when doBlink is set, each also starts another
            // BlinkLens when it finishes, in addition to the one started below.
            if (setting.doFade)
            {
                _jitterCoroutine = Track(StartCoroutine(FadeLens(setting)));
            }
            
            if (setting.doScale)
            {
                _jitterCoroutine = Track(StartCoroutine(ScaleLens(setting)));
            }

            if (setting.doBlink)
            {
                _jitterCoroutine = Track(StartCoroutine(BlinkLens(setting)));
            }
        }

        /// <summary>
        /// Without stopAll, every twinkle coroutine started by ApplyLensEffects and its steps
        /// stops; state change coroutines keep running.
        /// </summary>
        public void StopCoroutines(bool stopAll = false)
        {
            if (stopAll)
            {
                StopAllCoroutines();
                _twinkleCoroutines.Clear();
                return;
            }

            if (_jitterCoroutine is not null)
                StopCoroutine(_jitterCoroutine);

            // Stops every tracked twinkle, including blink loops started later by FadeLens and
            // ScaleLens, then empties the list.
            foreach (var routine in _twinkleCoroutines)
            {
                if (routine is not null)
                    StopCoroutine(routine);
            }
            _twinkleCoroutines.Clear();
        }

        private Coroutine Track(Coroutine routine)
        {
            _twinkleCoroutines.Add(routine);
            return routine;
        }

        /// <summary>
        /// Angle in degrees between the flare-to-camera vector and the camera's forward, divided by
        /// 45: looking straight at the flare gives 180 / 45 = 4.
        /// </summary>
        public float GetFlareAngleMod()
        {
            return Vector3.Angle(_mainCamera.transform.position - transform.position, _mainCamera.transform.forward)
                   / 45;
        }

        #region Behaviour Coroutines
    
        public IEnumerator FadeLens(TwinkleSetting setting)
        {
            // Waits fadeDelay, then eases the intensity toward wanted × fadeMultiplier, e.g. 10 ×
            // 0.5 = 5.
            yield return new WaitForSeconds(setting.fadeDelay);
        
            var elapsed = 0f;
            var start = lensFlare.GetFloat(IntensityID);
            var end = _wantedIntensityValue * setting.fadeMultiplier;
        
            while (elapsed < setting.fadeDuration)
            {
                // Start is re-read each frame, so each step covers a fraction elapsed/duration of
                // the remaining gap; the final set snaps to the end, and a zero duration skips the
                // loop.
                start = lensFlare.GetFloat(IntensityID); 
                lensFlare.SetFloat(IntensityID, Mathf.Lerp(start, end, elapsed / setting.fadeDuration));
        
                elapsed += Time.deltaTime;
                yield return null;
            }
        
            lensFlare.SetFloat(IntensityID, end);
            
            if (setting.doBlink)
                _jitterCoroutine = Track(StartCoroutine(BlinkLens(setting)));
        }

        public IEnumerator ScaleLens(TwinkleSetting setting)
        {
            yield return new WaitForSeconds(setting.scaleDelay);

            var elapsed = 0f;
            var start = lensFlare.GetFloat(ScaleID);
            // Target scale: 0.75 × multiplier for a large flare, e.g. 0.75 × 0.4 = 0.3; otherwise
            // the Start scale × multiplier. Stepping works as in FadeLens.
            var end = isLarge ? 0.75f * setting.scaleMultiplier : _initialScaleValue * setting.scaleMultiplier;

            while (elapsed < setting.scaleDuration)
            {
                start = lensFlare.GetFloat(ScaleID);
                lensFlare.SetFloat(ScaleID, Mathf.Lerp(start, end, elapsed / setting.scaleDuration));
        
                elapsed += Time.deltaTime;
                yield return null;
            }
        
            lensFlare.SetFloat(ScaleID, end);
        
            if (setting.doBlink)
                _jitterCoroutine = Track(StartCoroutine(BlinkLens(setting)));
        }

        public IEnumerator BlinkLens(TwinkleSetting setting)
        {
            var randomRange   = UnityEngine.Random.Range(minJitter, maxJitter);
            var currentRandom = lensFlare.GetFloat(IntensityID);
            
            lensFlare.SetFloat(IntensityID, currentRandom);

            // Loops while doBlink stays true on the setting: wait blinkOnDuration minus half the
            // random amount, then set intensity to wanted × blinkIntensityMultiplier. For example,
            // an on-time of 1 s with a random 0.6 waits 0.7 s; a wait of zero or less sets the
            // value every frame.
            while (setting.doBlink)
            {
                var elapsed = 0.0f;

                while (elapsed < setting.blinkOnDuration - (randomRange / 2))
                {
                    elapsed += Time.deltaTime;
                    yield return null; 
                }
                
                lensFlare.SetFloat(IntensityID, (_wantedIntensityValue * setting.blinkIntensityMultiplier));

                yield return null;
            }
        }

        #endregion
    }
}
