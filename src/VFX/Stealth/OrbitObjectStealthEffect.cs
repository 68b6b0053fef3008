using System;
using System.Collections.Generic;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Space;
using SYSALIN.Ship.Object;
using Sirenix.OdinInspector;
using UnityEngine;

namespace VFX.Stealth
{
    /// <summary>
    /// Manages how an orbit object will appear and behave on districts with the stealth ability.
    /// </summary>
    [DisallowMultipleComponent]
    public class OrbitObjectStealthEffect : MonoBehaviour
    {
        public List<StealthEffectRenderer> StealthRenderers;

        public Action<bool> OnStealthStateChanged;
        
        public float _currentStealthValue;

        public float _lastStealthValue;

        [SerializeField]
        public float stealthRechargeSpeed;

        [SerializeField]
        public float revealSpeed;

        public double ConsideredVisibleAmount;
        
        public IOrbitObject _spaceObject;

        public OrbitObject _orbitObject;

        [SerializeField]
        public AnimationCurve dissolveCurve;

        [SerializeField, FoldoutGroup("Random Visibility"), LabelText("Enable Random Visibility")]
        public bool useStealthRandomRevealHint;
        
        [SerializeField, FoldoutGroup("Random Visibility")]
        public float revealAlpha;

        [SerializeField, FoldoutGroup("Random Visibility")]
        public int revealInterval;

        [SerializeField, FoldoutGroup("Random Visibility")]
        public int revealJitter;

        public int _seed;

        public bool visible = true;
        
        /// <summary>
        /// Starts hidden; the first reveal timestamp is set right away.
        /// </summary>
        public void Start()
        {
            visible = false;
            SetTimeStampForRandomReveal();
        }

        public int _deterministicTimeStamp = 0;
        
        public void SetTimeStampForRandomReveal()
        {
            if (useStealthRandomRevealHint)
            {
                // Exits without picking a new timestamp while visible, out of stealth, or while
                // the gate on revealInterval holds.
                if (IsVisible() || _spaceObject is OrbitObject{ IsInStealth: { Value: false } } || _deterministicTimeStamp - timeTimeStampGotSet < (1.25f * revealInterval))
                    return;
                
                
                var jitter = UnityEngine.Random.Range(-revealJitter, revealJitter);

                // The seed plus jitter is taken modulo 60; C# % keeps the sign, so a negative sum
                // gives a negative result.
                _deterministicTimeStamp = (_seed + jitter) % 60;
            }
        }

        public int timeTimeStampGotSet = 0;

        public bool isRevealing = true;

        public void UpdateRandomReveal()
        {
            if (useStealthRandomRevealHint)
            {
                
                if (isRevealing || IsVisible())
                    return;
                
                // Whole seconds of unscaled time modulo 3; renderers show during the one second in
                // three that matches the timestamp.
                var curr = (int) (Time.unscaledTime % 3.0f);
                var got = _deterministicTimeStamp % 3;
                
                
                StealthRenderers.ForEach((renderer) =>
                {
                    renderer._renderer.enabled = curr == got;
                });
            }
        }

        public void SubComponentHit()
        {
        }

        public void OnOrbitObjectHit(float previousHitPoints, float newHitPoints)
        {
        }

        /// <summary>
        /// Stores the target stealth value, held between 0 and 1; Update eases toward it.
        /// </summary>
        public void UpdateStealthEffect(float value)
        {
            _currentStealthValue = Mathf.Clamp01(value);
        }

        public void Update()
        {
            // isRevealing holds from a change of the stealth value until the value has settled
            // (and on the first frame). While random reveal is on and nothing is revealing, this
            // path returns early and skips the dissolve update below.
            isRevealing |= !Mathf.Approximately(_currentStealthValue, _lastStealthValue);
            if (useStealthRandomRevealHint && !isRevealing)
            {
                SetTimeStampForRandomReveal();
                
                UpdateRandomReveal();

                return;
            }

            if (Mathf.Approximately(_currentStealthValue, _lastStealthValue))
            {
                visible = _currentStealthValue <= ConsideredVisibleAmount;
                isRevealing = false;
                return;
            }

            _deterministicTimeStamp = 0;
            
            var fraction = Time.deltaTime;

            // Rising stealth moves at stealthRechargeSpeed per second and falling stealth at
            // revealSpeed.
            fraction *= _currentStealthValue > _lastStealthValue ? stealthRechargeSpeed : revealSpeed;

            // Fires only when stealth crosses above the visible threshold, and passes the visible
            // flag from an earlier frame.
            if(_lastStealthValue <= ConsideredVisibleAmount && _currentStealthValue > ConsideredVisibleAmount) 
                OnStealthStateChanged?.Invoke(visible);
            
            _lastStealthValue = Mathf.MoveTowards(_lastStealthValue, _currentStealthValue, fraction);
            
            // The curve is evaluated before the clamp below. Renderers hidden by the random
            // reveal are shown again, so the dissolve can be seen.
            StealthRenderers?.ForEach(i => i._renderer.enabled = true);
            StealthRenderers?.ForEach(i => i.UpdateStealthEffect(dissolveCurve.Evaluate(_lastStealthValue)));

            _lastStealthValue = Mathf.Clamp01(_lastStealthValue);
        }

        /// <summary>
        /// Turns the stealth effect on or off; off leaves the object fully shown.
        /// </summary>
        public void TriggerEffects(bool active)
        {
            enabled = active;
            if (!active)
            {
                _currentStealthValue = 0f;
                _lastStealthValue = 0f;
            }
        }

        public bool IsVisible()
        {
            return Mathf.Approximately(_lastStealthValue, 0f);
        }

        /// <summary>
        /// True once the effect's object has been destroyed.
        /// </summary>
        public bool IsDestroyed => this == null;

        /// <summary>
        /// True while the effect runs and has hidden its object.
        /// </summary>
        public bool IsTrulyActive => enabled && !visible;
    }
}
