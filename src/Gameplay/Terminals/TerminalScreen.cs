/*
 * Controls a terminal's world-space UI Toolkit panel. It fades the panel in and out with DOTween,
 * toggles it on clicks, and ties its interactivity to power. Awake gathers the IActivateUpdate
 * components, the UIDocument, the audio provider, the parent Terminal and the NavigatableUI. It
 * reads the starting visibility from the root's display style and records the camera's field of
 * view. If a PowerDrain is present, Awake applies its current state and listens for changes until
 * OnDestroy. SetPanelActive is the path every visibility change takes: it fades the root, switches
 * navigation, and notifies updateItems and OnPanelActivationChanged. As an IAbilityActivator it
 * exposes configured ability types and character states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UI.Core;
using UI.Core.Audio;
using Cinemachine;
using Client.Player.Interactions;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.UI.Terminals;
using SYSALIN.Ship;
using SYSALIN.Ship.Modules;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UIElements;
using Gameplay.Power;
using Opsive.UltimateCharacterController.Character.Abilities;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.HighDefinition;
using UnityEngine.Serialization;

namespace Gameplay.Terminals {
    public partial class TerminalScreen : MonoBehaviour, IAbilityActivator {
        [SerializeField] public ClickerInteractable interactClicker;
        [SerializeField] public WorldSpaceUI worldSpaceUI;
        [SerializeField] public GameObject offlineOverlay;
        [SerializeField] public CinemachineVirtualCamera virtualCamera;
        public float defaultFov;
        public InteractionInfo InteractionInfo;
        // Default parent of the world ui panel
        public Transform _defaultUiPanelParent;
        /// <summary>
        /// Together with _defaultUiPanelParent, this saved local pose is applied by
        /// DelayedParentWorldUiPanel.
        /// </summary>
        public Vector3 _defaultUiPanelLocalPosition;
        public Quaternion _defaultUiPanelLocalRotation;

        /// <summary>
        /// Set back to null when the coroutine finishes, so null means no reparent is pending.
        /// </summary>
        public Coroutine _delayedParentRoutine;
        public PowerDrain PowerDrain;
        public UIAudioProvider AudioProvider;
        public UIDocument uiDoc;
        public NavigatableUI navigatableUI;
        public List<IActivateUpdate> updateItems = new List<IActivateUpdate>();
        public Action<bool> OnPanelActivationChanged;

        /// <summary>
        /// Not serialized, because Awake derives it from the root's display style.
        /// </summary>
        [NonSerialized] public bool isActive = false;

        public bool PowerDependant = false;

        public HDAdditionalCameraData cameraData;
        /// <summary>
        /// Returned unchanged by ActivatedAbilityTypes; the empty default means no ability types
        /// are listed.
        /// </summary>
        [SerializeField] public Type[] _activatedAbilityTypes = Array.Empty<Type>();
        [SerializeField] public string[] _activatedCharacterStates = Array.Empty<string>();
        public Type[] ActivatedAbilityTypes {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _activatedAbilityTypes;
        }
        public string[] ActivatedCharacterStates {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _activatedCharacterStates;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake() {
            // Only components on this GameObject are collected, not those on children.
            updateItems = new List<IActivateUpdate>(GetComponents<IActivateUpdate>());

            uiDoc = GetComponentInChildren<UIDocument>();
            AudioProvider = GetComponent<UIAudioProvider>();
            CurrentTerminal = GetComponentInParent<Terminal>();
            
            // Only DisplayStyle.Flex counts as active; any other display style starts the panel as
            // inactive.
            isActive = uiDoc.rootVisualElement.style.display == DisplayStyle.Flex;
            
            // Captured once at Awake as the lens's starting field of view.
            defaultFov = virtualCamera.m_Lens.FieldOfView;

            navigatableUI = GetComponentInChildren<NavigatableUI>();
            PowerDrain = GetComponent<PowerDrain>();
            if (PowerDrain != null) {
                // Applied once right away so the clicker and the offline overlay match the current
                // power before the first change event.
                OnPowerStateChange(PowerDrain.IsPowered());
                PowerDrain.AddPowerStateChangeListener(OnPowerStateChange);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            if (PowerDrain != null)
            {
                PowerDrain.RemovePowerStateChangeListener(OnPowerStateChange);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPanelActive(bool active) {
            // Without a UIDocument, neither isActive nor the UI changes.
            if (uiDoc is null) return;
            isActive = active;
            // The fade durations and curves come from the click sound's easing settings.
            var tweenEasings = AudioProvider.ClickSound.easings;
            if (active) {
                VisualElement root = uiDoc.rootVisualElement;
                root.BringToFront();
                DOTween.To(() => 0f, (val) => { root.style.opacity = val; }, 1f, tweenEasings.easeInTime).SetEase(tweenEasings.easeInCurve)
                    .OnStart(() => {
                        // Display switches to Flex when the fade-in starts, so the panel is
                        // visible while its opacity rises from 0 to 1.
                        root.style.display = DisplayStyle.Flex;
                    });
            }
            else {
                VisualElement root = uiDoc.rootVisualElement;
                DOTween.To(() => 1f, (val) => {
                        root.style.opacity = val; 
                    }, 0f, tweenEasings.easeOutTime).SetEase(tweenEasings.easeOutCurve)
                    .OnComplete(() => {
                        // Display switches to None only after the fade-out completes, so the panel
                        // stays visible while its opacity drops to 0.
                        root.style.display = DisplayStyle.None;
                    });
            }

            // Toggle panel navigation
            if (navigatableUI != null) {
                // Navigation is enabled only while the panel is shown, and entering or leaving the
                // UI is signalled to match.
                navigatableUI.enabled = active;
                if (active) {
                    navigatableUI.OnEnterUI();
                }
                else {
                    navigatableUI.OnLeaveUI();
                }
            }
            
            // Each IActivateUpdate found at Awake gets the new state after navigation has been
            // updated.
            foreach (IActivateUpdate activateObject in updateItems) {
                    activateObject.OnActivateUpdate(active);
                }
            OnPanelActivationChanged?.Invoke(active);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPowerStateChange(bool isOn) {
            if (uiDoc is null) return;
            interactClicker.IsInteractive = isOn;
            
            // The overlay shows when power is off, or when the root is not enabled in the
            // hierarchy even though power is on.
            offlineOverlay.SetActive(!isOn || !uiDoc.rootVisualElement.enabledInHierarchy);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnInteractClicked() {
            // Each click flips the current state, so two clicks in a row show the panel and then
            // hide it again.
            SetPanelActive(!isActive);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator DelayedParentWorldUiPanel() {
            // Waits one frame before restoring the saved parent and local pose.
            yield return null;
            if (worldSpaceUI != null) {
                Transform worldTransform = worldSpaceUI.transform;
                worldTransform.SetParent(_defaultUiPanelParent);
                worldTransform.localPosition = _defaultUiPanelLocalPosition;
                worldTransform.localRotation = _defaultUiPanelLocalRotation;
            }
            _delayedParentRoutine = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalculateFov() {
        }
    }
}
