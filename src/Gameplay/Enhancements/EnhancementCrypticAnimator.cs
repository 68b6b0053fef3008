/*
 * Shows one screen object for the Enhancement's current state, plus an overlay while the cryptic
 * puzzle is in use. Each state change first hides every screen, then picks one by the first flag
 * found in the order Disabled, Inactive, Cooldown, Active, Failed. For Active, the tier screen is
 * chosen from the grade stored by the last SetState. Clicking the puzzle's clicker shows the
 * interfacing overlay, and a puzzle success or failure hides it again.
 */
using SYSALIN.Client.Ship.Interactions;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Enhancements
{
    public class EnhancementCrypticAnimator : MonoBehaviour
    {
        [SerializeField]
        Enhancement enhancement;
        [SerializeField]
        CrypticCore crypticCore;
        [SerializeField] ClickerInteractable crypticClicker;
        [SerializeField] GameObject interactiveGameObject;
        [SerializeField] GameObject activeGameObject;
        [SerializeField] GameObject cooldownGameObject;
        [SerializeField] GameObject beingInterfacedGameObject;
        [SerializeField] GameObject failedGameObject;
        [SerializeField] GameObject unpoweredGameObject;
        
        [Header("Success sub-screens")]
        [SerializeField] GameObject tier1GameObject;
        [SerializeField] GameObject tier2GameObject;
        [SerializeField] GameObject tier3GameObject;
        

        public void Awake()
        {
            // Nothing is shown until the first state change turns a screen on.
            HideAll();
        }

        public void HideAll()
        {
            interactiveGameObject.SetActive(false);
            activeGameObject.SetActive(false);
            cooldownGameObject.SetActive(false);
            beingInterfacedGameObject.SetActive(false);
            failedGameObject.SetActive(false);
            unpoweredGameObject.SetActive(false);
            tier1GameObject.SetActive(false);
            tier2GameObject.SetActive(false);
            tier3GameObject.SetActive(false);
        }
        
        public void OnEnable()
        {
            if (enhancement == null)
                return;
            // Registration happens only when an Enhancement is assigned.
            enhancement.Register(this, ApplyEnhancementState, nameof(enhancement.CurrentState));
            
            crypticCore.OnFail += OnStopped;
            crypticCore.OnSuccess += OnStopped;
            crypticClicker.OnClicked += OnCrypticStarted;
            
        }

        public void OnDisable()
        {
            enhancement.Unregister(this, ApplyEnhancementState, nameof(enhancement.CurrentState));
            crypticCore.OnFail -= OnStopped;
            crypticCore.OnSuccess -= OnStopped;
            crypticClicker.OnClicked -= OnCrypticStarted;
        }

        public void ApplyEnhancementState(EnhancementState enhancementState)
        {
        
            // HideAll also hides the interfacing overlay, so a state change during a puzzle
            // session removes it.
            HideAll();
            // The order sets priority: Disabled plus Inactive, as set on power loss, shows the
            // unpowered screen. A value with none of these flags leaves everything hidden.
            if (enhancementState.HasFlag(EnhancementState.Disabled))
                Disabled();
            else if (enhancementState.HasFlag(EnhancementState.Inactive))
                Inactive();
            else if (enhancementState.HasFlag(EnhancementState.Cooldown))
                CoolingDown();
            else if (enhancementState.HasFlag(EnhancementState.Active))
                Activated();
            else if (enhancementState.HasFlag(EnhancementState.Failed))
                FailedActivation();
        }

        public void Disabled()
        {
            unpoweredGameObject.SetActive(true);
        }

        public void OnCrypticStarted()
        {
            beingInterfacedGameObject.SetActive(true);
        }

        /// <summary>
        /// Takes the core as a parameter so the same handler can serve both OnFail and OnSuccess.
        /// </summary>
        public void OnStopped(CrypticCore obj)
        {
            beingInterfacedGameObject.SetActive(false);
            
        }

        public void Inactive()
        {
            interactiveGameObject.SetActive(true);
        }

        public void CoolingDown()
        {
            cooldownGameObject.SetActive(true);
        }

        public void Activated()
        {
            // Indexes 0, 1 and 2 select tiers 1 to 3; any other index logs an error and falls back
            // to tier 3.
            var level = enhancement.AppliedEnhancementEffect.GetSuccessIndexOfGrade(enhancement._lastActivationGrade);
            switch (level)
            {
                case 0:
                    tier1GameObject.SetActive(true);
                    break;
                case 1:
                    tier2GameObject.SetActive(true);
                    break;
                case 2:
                    tier3GameObject.SetActive(true);
                    break;
                default:
                    Debug.LogError($"Unknown grade index: {level}");
                    tier3GameObject.SetActive(true);
                    break;
            }
        }

        public void FailedActivation()
        {
            failedGameObject.SetActive(true);
        }
    }
}
