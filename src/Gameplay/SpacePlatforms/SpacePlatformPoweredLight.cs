/*
 * Fades a light in and out with DOTween as its power changes, and can blink it while powered.
 * Initialize runs once from Awake: it stores the light's scene intensity as the full-on value,
 * starts the light dark, gives the mesh renderers an emissive colour and schedules the first
 * blink. PowerOn and PowerOff call the base to keep powered and its events in step, then start a
 * tween towards full or zero intensity. Blinking reuses the same tweens, toggled by a countdown in
 * Update.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client.Ship.Views;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using VFX;
using Random = UnityEngine.Random;

namespace Gameplay.SpacePlatforms
{
    public class SpacePlatformPoweredLight : SpacePlatformPoweredObject
    {
        
        
        [Header("Light Source")]
        [SerializeField] public Light lightSource;

        [Header("Turning On/Off")]
        [SerializeField] public float tweenOnDuration;
        [SerializeField] public Ease easeOn;
        [SerializeField] public float tweenOffDuration;
        [SerializeField] public Ease easeOff;

        [Header("Associated Light Meshes")]
        [SerializeField] public Renderer[] lightMeshRenderers;
        [SerializeField] [ColorUsage(false, true)] public Color lightColor;

        [Header("Blinking")]
        [SerializeField] public bool shouldBlink;
        [SerializeField] public Vector2 timeBetweenBlinks;
        [SerializeField] public Vector2 timeBlinkedOff;
        [SerializeField] public UnityEvent onBlinkedOn;
        [SerializeField] public UnityEvent onBlinkedOff;
        
        public bool _isInitialized = false;
        /// <summary>
        /// Full-on intensity, read from the light before it is zeroed.
        /// </summary>
        public float _lightInitIntensity;
        
        public float _lastIntensity = 0;
        public const string MaterialEmissionProperty = "_EmissiveColor";
        public static readonly int MaterialEmissionId = Shader.PropertyToID(MaterialEmissionProperty);
        public List<RendererSourceData> _materialData;

        public float _blinkTimer;

        public bool _blinkedOff;

        #region Initialization
        public void Initialize()
        {
            _isInitialized = true;

            _lightInitIntensity = lightSource.intensity;
            // Leaves the light dark until the first PowerOn tween.
            lightSource.intensity *= 0;
            if (lightMeshRenderers.Length > 0)
            {
                SetRendererMaterials(lightColor);
            }

            // The first countdown uses the between-blinks range, with x as minimum and y as
            // maximum.
            ScheduleBlink(timeBetweenBlinks.x, timeBetweenBlinks.y);
        }



        public void SetRendererMaterials(Color emissiveColor)
        {
            _lastIntensity = 0;
            foreach (Renderer renderer in lightMeshRenderers)
            {
                _materialData.Add(new RendererSourceData(renderer, emissiveColor));
                // Reading renderer.material gives each renderer its own material instance, so the
                // colour applies per renderer without changing the shared asset.
                renderer.material.SetColor(MaterialEmissionId, emissiveColor);
                // Emission only shows once this keyword is enabled on the material.
                renderer.material.EnableKeyword("_EMISSION");
            }
        }
        #endregion

        public void Awake()
        {
            if (!_isInitialized)
            {
                Initialize();
            }
        }

        public void Update()
        {
            if (powered)
            {
                // The countdown only runs while powered, so an unpowered light keeps its timer
                // where it stopped.
                if (shouldBlink)
                {
                    _blinkTimer -= Time.deltaTime;
                    if (_blinkTimer <= 0)
                    {
                        Blink();
                        // After going dark the next wait comes from timeBlinkedOff, otherwise from
                        // timeBetweenBlinks. With (2, 5) and (0.1, 0.3), the light waits 2 to 5
                        // seconds before blinking off and 0.1 to 0.3 before coming back.
                        ScheduleBlink(_blinkedOff ? timeBlinkedOff.x : timeBetweenBlinks.x, _blinkedOff ? timeBlinkedOff.y : timeBetweenBlinks.y);
                    }
                }
            }
        }

        #region Lights
        public override void PowerOn()
        {
            base.PowerOn();
            EnableLight();
        }
        
        public override void PowerOff()
        {
            base.PowerOff();
            DisableLight();
        }
        
        public void EnableLight()
        {
            if (shouldBlink == true)
            {
                // The blink events are attached only when blinking is enabled, and they fire when
                // the tween finishes rather than when it starts.
                lightSource.DOIntensity(_lightInitIntensity, tweenOnDuration).SetEase(easeOn).onComplete += onBlinkedOn.Invoke;
            }
            else
            {
                lightSource.DOIntensity(_lightInitIntensity, tweenOnDuration).SetEase(easeOn);
            }
        }

        public void DisableLight()
        {
            if (shouldBlink == true)
            {
                lightSource.DOIntensity(_lightInitIntensity * 0, tweenOffDuration).SetEase(easeOff).onComplete += onBlinkedOff.Invoke;
            }
            else
            {
                lightSource.DOIntensity(_lightInitIntensity * 0, tweenOffDuration).SetEase(easeOff);
            }
        }
        
        #endregion


        #region Blink
        public void Blink()
        {
            _blinkedOff = !_blinkedOff;
            if (_blinkedOff == true)
            {
                DisableLight();
                
            }
            else
            {
                EnableLight();
            }
        }

        public void ScheduleBlink(float min, float max)
        {
            _blinkTimer = Random.Range(min, max);
        }
        #endregion
    }
}
