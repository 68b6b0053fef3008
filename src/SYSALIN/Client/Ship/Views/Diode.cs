/*
 * Drives an emissive diode by writing _EmissiveColor through per-renderer MaterialPropertyBlocks,
 * optionally mirroring the brightness into an HDRP light's intensity. Its state is a powered flag,
 * a powered color state and an animation state. SetPowerState and TurnPowerOn/Off fire
 * UnityEvents, SetDiodeColorState picks a target color from the DiodeSetting and restarts the
 * tween, and Update either writes the color for the current state at once or lerps toward the
 * target. AnimateDiode computes blink and random-color patterns from Time.time when called. Almost
 * every public method returns early outside play mode, so the context-menu entries act only at
 * runtime.
 */
using Code.Utilities;
using Code.Utilities.Attributes;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using VFX;
using Random = UnityEngine.Random;

namespace SYSALIN.Client.Ship.Views
{
    public partial class Diode : MonoBehaviour
    {
        [SerializeField] public Renderer[] diodeRenderers;

        [SerializeField] public bool isDiodePowered = false;

        [SerializeField] public DiodeSetting.ColorState poweredColorState;

        [SerializeField] public DiodeSetting.AnimState currentPoweredAnimState;

        [BoolToggleButtons("Color Tweening", "Instant Color Change")]
        [SerializeField] public bool useColorTweening = true;

        [SerializeField] public float colorTweenDuration = 0.5f;

        [Expandable]
        [SerializeField] public DiodeSetting setting;

        [SerializeField] public UnityEvent onPowerOn;
        [SerializeField] public UnityEvent onPowerOff;
        [SerializeField] public UnityEvent onDiodeSlowBlink;
        [SerializeField] public UnityEvent onDiodeFastBlink;

        [SerializeField] public UnityEngine.Rendering.HighDefinition.HDAdditionalLightData hdLight;

        /// <summary>
        /// None means nothing has been shown yet, so the next SetDiodeColorState with any real
        /// state recomputes the target; TurnPowerOff resets it to None.
        /// </summary>
        public DiodeSetting.ColorState _currentShownColorState = DiodeSetting.ColorState.None;
        public float _blinkTimeStamp;
        public float _currentBlinkSpeedOn = 1f;
        public float _currentBlinkSpeedOff = 1f;

        public Color _currentColor;
        public Color _targetColor;
        /// <summary>
        /// Set to 0 to restart the tween; Update stops writing once it reaches 1.
        /// </summary>
        public float _tweenProgress;

        public List<RendererSourceData> _materialData;
        public bool _IsInitialized;

        /// <summary>
        /// Needs both the flag and a color state other than None; PowerOff still counts as powered
        /// here.
        /// </summary>
        public bool IsDiodePowered => isDiodePowered && poweredColorState != DiodeSetting.ColorState.None;
        public bool IsDiodeNeutral => IsDiodePowered && poweredColorState == DiodeSetting.ColorState.Neutral;
        public bool IsDiodeNegative => IsDiodePowered && poweredColorState == DiodeSetting.ColorState.Negative;
        public bool IsDiodePositive => IsDiodePowered && poweredColorState == DiodeSetting.ColorState.Positive;
        /// <summary>
        /// Returns the target color, not the color shown partway through a tween.
        /// </summary>
        public Color GetCurrentDiodeColor => _targetColor;

        public void Awake()
        {
            if (!Application.isPlaying) { return; }
            // Unpowered diodes fire onPowerOff at startup so listeners begin in the off look.
            if (!isDiodePowered)
            {
                onPowerOff.Invoke();
            }
        }

        public void OnDestroy()
        {
            if (!Application.isPlaying) { return; }
            if (!_IsInitialized)
            {
                if (_materialData != null)
                {
                    _materialData = null;
                }
            }
        }

        // Update is called once per frame
        public void Update()
        {
            // Outside play mode the data is cleared, and InitializeMaterials and UpdateMaterials
            // then return early, so nothing is written in the editor.
            if (!Application.isPlaying)
            {
                _materialData = null;
            }

            InitializeMaterials();

            if (useColorTweening == false)
            {
                // The instant path recomputes the color every frame: positive and neutral use
                // their own colors, while negative and unpowered both show offColor.
                if (IsDiodePositive) { UpdateMaterials(setting.positiveColor); }
                else if (IsDiodeNeutral) { UpdateMaterials(setting.neutralColor); }
                else if (IsDiodeNegative) { UpdateMaterials(setting.offColor); }
                else { UpdateMaterials(setting.offColor); }
            }
            else
            {
                if (_tweenProgress < 1)
                {
                    // Progress grows by deltaTime/duration, and each Lerp starts from the color
                    // moved on the previous frame. The approach therefore eases out and lands
                    // exactly on the target when progress reaches 1. Example: with 0.5 s at 60
                    // fps, progress grows by about 0.033 per frame and ends after about 30 frames.
                    _tweenProgress += Time.deltaTime / colorTweenDuration;
                    _currentColor = Color.Lerp(_currentColor, _targetColor, _tweenProgress);
                    // A color with zero or negative alpha is written as black.
                    if (_currentColor.a > 0)
                    {
                        UpdateMaterials(_currentColor);
                    }
                    else
                    {
                        UpdateMaterials(Color.black);
                    }
                }
            }
        }

        public void InitializeMaterials()
        {
            if (!Application.isPlaying) { return; }
            // Builds the list once; a non-empty list or a missing setting skips the work. With no
            // renderers the list stays empty and is rebuilt on each call.
            if (_materialData != null && _materialData.Count > 0 || setting == null)
            {
                return;
            }

            _materialData = new();

            MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
            if (!Application.isPlaying) { return; }
            foreach (var r in diodeRenderers)
            {
                r.GetPropertyBlock(materialPropertyBlock);

                _materialData.Add(new RendererSourceData(r, materialPropertyBlock));
            }
        }

        public void UpdateMaterials(Color color)
        {
            InitializeMaterials();
            if (!Application.isPlaying) { return; }
            if (_materialData != null)
            {
                for (int i = 0; i < _materialData.Count; i++)
                {
                    RendererSourceData data = _materialData[i];
                    if (data.RenderSource == null)
                        continue;

                    data.RenderSource.GetPropertyBlock(data.MaterialPropertyBlock, setting.emissionMaterial);
                    data.MaterialPropertyBlock.SetColor("_EmissiveColor", color);

                    // Each write also stores the color as _currentColor, so the next tween step
                    // starts from whatever was last shown, including blink-scaled colors.
                    _currentColor = color;

                    data.RenderSource.SetPropertyBlock(data.MaterialPropertyBlock, setting.emissionMaterial);
                    if (hdLight)
                    {
                        // Intensity follows the brightest channel; for example, a color of (0.2,
                        // 0.8, 0.1) gives 0.8 × 500 = 400.
                        hdLight.intensity = color.maxColorComponent * 500f;
                    }
                }
            }
        }

        public void ModuleStateUpdated(bool isOn)
        {
            if (!Application.isPlaying) { return; }
            // Acts only when the requested state differs from the stored flag.
            if (isDiodePowered != isOn)
            {
                if (!isOn)
                {
                    TurnPowerOff();
                }
                else
                {
                    TurnPowerOn();
                }
            }
        }

        [ContextMenu("StartBlinkRandom")]
        public void StartBlinkRandom()
        {
            if (!Application.isPlaying) { return; }
            SetDiodeAnimState(DiodeSetting.AnimState.Random);
        }

        [ContextMenu("StartBlinkFast")]
        public void StartBlinkFast()
        {
            if (!Application.isPlaying) { return; }
            SetDiodeAnimState(DiodeSetting.AnimState.FastBlink);
        }

        [ContextMenu("StartBlinkSlow")]
        public void StartBlinkSlow()
        {
            if (!Application.isPlaying) { return; }
            SetDiodeAnimState(DiodeSetting.AnimState.SlowBlink);
        }

        [ContextMenu("StopBlink")]
        public void StopBlink()
        {
            if (!Application.isPlaying) { return; }
            SetDiodeAnimState(DiodeSetting.AnimState.Constant);
        }

        [ContextMenu("SetPoweredColorPositive")]
        public void SetPoweredColorPositive()
        {
            if (!Application.isPlaying) { return; }
            SetPoweredColor(DiodeSetting.ColorState.Positive);
        }

        [ContextMenu("SetPoweredColorNeutral")]
        public void SetPoweredColorNeutral()
        {
            if (!Application.isPlaying) { return; }
            SetPoweredColor(DiodeSetting.ColorState.Neutral);
        }

        [ContextMenu("SetPoweredColorNegative")]
        public void SetPoweredColorNegative()
        {
            if (!Application.isPlaying) { return; }
            SetPoweredColor(DiodeSetting.ColorState.Negative);
        }

        [ContextMenu("SetPoweredColorOff")]
        public void SetPoweredColorOff()
        {
            if (!Application.isPlaying) { return; }
            SetPoweredColor(DiodeSetting.ColorState.PowerOff);
        }

        public void SetPoweredColor(DiodeSetting.ColorState newColorState)
        {
            if (!Application.isPlaying) { return; }
            if (poweredColorState != newColorState)
            {
                poweredColorState = newColorState;
                SetDiodeColorState();
            }
        }

        public void SetPowerState(bool isPowered)
        {
            if (!Application.isPlaying) { return; }
            // The flag is always stored, but the power-on and power-off paths run only when it
            // changed.
            bool changed = isPowered != isDiodePowered;

            isDiodePowered = isPowered;

            if (!changed)
            {
                return;
            }

            if (isDiodePowered)
            {
                TurnPowerOn();
            }
            else
            {
                TurnPowerOff();
            }
        }

        /// <summary>
        /// Leaves isDiodePowered untouched. It resets the animation to Constant and the shown state
        /// to None, so the next SetDiodeColorState recomputes the target color, and it disables the
        /// HDRP light.
        /// </summary>
        public void TurnPowerOff()
        {
            if (!Application.isPlaying) { return; }
            onPowerOff.Invoke();

            currentPoweredAnimState = DiodeSetting.AnimState.Constant;
            _currentShownColorState = DiodeSetting.ColorState.None;
            if (hdLight)
            {
                hdLight.enabled = false;
            }
        }

        public void TurnPowerOn()
        {
            // The animation state is set before the play-mode check, so it changes even in the
            // editor.
            currentPoweredAnimState = DiodeSetting.AnimState.Constant;
            if (!Application.isPlaying) { return; }
            onPowerOn.Invoke();
        }

        /// <summary>
        /// A powered diode whose color state is not PowerOff and whose animation is not Random is
        /// switched to fast blink, and the method returns without touching the target. Otherwise it
        /// uses the override or poweredColorState; when that differs from the shown state it picks
        /// the matching setting color, fires onPowerOn, records the shown state and restarts the
        /// tween at 0. A state of None keeps the previous target.
        /// </summary>
        public void SetDiodeColorState(DiodeSetting.ColorState? overrideColorState = null)
        {
            if (isDiodePowered && poweredColorState != DiodeSetting.ColorState.PowerOff && currentPoweredAnimState != DiodeSetting.AnimState.Random)
            {
                StartBlinkFast();
                return;
            }

            DiodeSetting.ColorState currentColorState = overrideColorState ?? poweredColorState;
            if (_currentShownColorState != currentColorState)
            {
                if (currentColorState == DiodeSetting.ColorState.Positive)
                {
                    _targetColor = setting.positiveColor;
                }

                if (currentColorState == DiodeSetting.ColorState.Neutral)
                {
                    _targetColor = setting.neutralColor;
                }

                if (currentColorState == DiodeSetting.ColorState.Negative)
                {
                    _targetColor = setting.negativeColor;
                }

                if (currentColorState == DiodeSetting.ColorState.PowerOff)
                {
                    _targetColor = setting.offColor;
                }

                if (!Application.isPlaying) { return; }
                onPowerOn.Invoke();

                _currentShownColorState = currentColorState;
                _tweenProgress = 0f;
            }
        }

        public void SetDiodeAnimState(DiodeSetting.AnimState blinkState, bool forceUpdate = false)
        {
            if (!Application.isPlaying) { return; }
            // onPowerOn fires on every call, even when the state is unchanged and the method
            // returns early; forceUpdate reapplies the same state.
            onPowerOn.Invoke();

            if (!forceUpdate && currentPoweredAnimState == blinkState)
            {
                return;
            }

            currentPoweredAnimState = blinkState;

            // The Constant state refreshes the color state and enables the HDRP light unless the
            // color is PowerOff. The other states go through TriggerBlinkEvent.
            if (blinkState == DiodeSetting.AnimState.Constant)
            {
                StopBlink();
                SetDiodeColorState();

                if (hdLight)
                {
                    hdLight.enabled = poweredColorState != DiodeSetting.ColorState.PowerOff;
                }

                onPowerOn.Invoke();
            }
            else
            {
                TriggerBlinkEvent();
            }
        }

        public void AnimateDiode()
        {
            if (!Application.isPlaying) { return; }
            if (currentPoweredAnimState == DiodeSetting.AnimState.SlowBlink)
            {
                // PingPong(time × 2, 1) is a triangle wave with a period of 1 s, and 1 − t³ stays
                // bright for most of it before dropping sharply: t = 0.5 gives 0.875 and t = 1
                // gives 0.
                float t = Mathf.PingPong(Time.time * 2f, 1);
                float expFade = 1 - Mathf.Pow(t, 3);
                UpdateMaterials(_targetColor * expFade);
            }
            else if (currentPoweredAnimState == DiodeSetting.AnimState.FastBlink)
            {
                // The sine is shifted and halved into the range 0 to 1, and fastBlinkFrequency
                // scales its time argument.
                float t = (Mathf.Sin(Time.time * setting.fastBlinkFrequency) + 1) / 2f; // Values from 0 to 1
                UpdateMaterials(_targetColor * t);
            }
            else if (currentPoweredAnimState == DiodeSetting.AnimState.Random)
            {
                if (Time.time > _blinkTimeStamp)
                {
                    int index = UnityEngine.Random.Range(0, 100);

                    for (int i = 0; i < 100; i++)
                    {
                        int range = UnityEngine.Random.Range(0, 100);
                        // A roll from chanceOn up to chanceOn + chanceZero selects index 1, and
                        // higher rolls select index 2; indices 0, 1 and 2 map to positive, neutral
                        // and negative.
                        if (range >= setting.chanceOn && range < setting.chanceOn + setting.chanceZero) index = 1;
                        if (range >= setting.chanceOn + setting.chanceZero) index = 2;
                    }

                    if (index == 0)
                    {
                        SetPoweredColor(DiodeSetting.ColorState.Positive);
                    }
                    else if (index == 1)
                    {
                        SetPoweredColor(DiodeSetting.ColorState.Neutral);
                    }
                    else if (index == 2)
                    {
                        SetPoweredColor(DiodeSetting.ColorState.Negative);
                    }

                    // The next random pick happens after the sum of two random durations; for
                    // example, on 0.2 and off 0.3 gives a new pick 0.5 s later.
                    _currentBlinkSpeedOn = UnityEngine.Random.Range(setting.randomBlinkSpeedOn.x, setting.randomBlinkSpeedOn.y);
                    _currentBlinkSpeedOff = UnityEngine.Random.Range(setting.randomBlinkSpeedOff.x, setting.randomBlinkSpeedOff.y);

                    SetDiodeColorState();

                    _blinkTimeStamp = Time.time + _currentBlinkSpeedOn + _currentBlinkSpeedOff;
                }
            }
        }

        public override string ToString()
        {
            return
                $"Is on/powered: {isDiodePowered};\n" +
                $"Color: {poweredColorState}\n" +
                $"Anim state: {currentPoweredAnimState}";
        }

        public void TriggerBlinkEvent()
        {
            if (!Application.isPlaying) { return; }
            // Random animation picks its own colors in AnimateDiode, so it needs no refresh here;
            // slow and fast blink re-evaluate the color state.
            if (currentPoweredAnimState == DiodeSetting.AnimState.Random)
                return;

            if (currentPoweredAnimState == DiodeSetting.AnimState.SlowBlink)
            {
                SetDiodeColorState();
                return;
            }
            if (currentPoweredAnimState == DiodeSetting.AnimState.FastBlink)
            {
                SetDiodeColorState();
                return;
            }
        }
    }
}
