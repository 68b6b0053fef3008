/*
 * Weapon-side HUD that hides itself when the local player starts a turret ability. Awake finds the
 * aspect-ratio controller in the document, and Start subscribes to the local interactor's ability
 * events. OnEnable and OnDisable add and remove the settings listeners as a pair. SetVisibility
 * changes enabled, so hiding also runs OnDisable and drops those listeners.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Player;
using Gameplay.CompositeWeapons;
using Gameplay.Utilities;
using Opsive.UltimateCharacterController.Character.Abilities;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
    public class WeaponHUD: MonoBehaviour
    {
        public UIDocument Doc;
    
        public AspectRatioVE hudAspectController;
        public ModifierDisplayer modifierDisplayer;
        public CompositeWeaponModule weaponModule;

        /// <summary>
        /// Mirrors the toggle value of the most recent turret ability event.
        /// </summary>
        public bool amInTurret;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Awake()
        {
            var pilotHUDVE = Doc.rootVisualElement;

            hudAspectController = pilotHUDVE.Q<AspectRatioVE>("hud-aspect-controller");


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Subscribed once in Start rather than in OnEnable, so it keeps receiving events while
            // the component is disabled.
            LocalPlayerManager.LocalPlayerInteractor.CachedAbilityStartEvent +=
            new Observer<Ability, bool>(AbilityStartToggled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEnable()
        {
            // Both settings call the same handler, and OnDisable removes that same method group.
            LocalPlayerManager.LocalPlayerSettings.onFirstPersonFullHUDChanged += OnSettingsChanged;
            LocalPlayerManager.LocalPlayerSettings.onLeftHandedPilotChanged += OnSettingsChanged;
        }

        

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDisable()
        {
            LocalPlayerManager.LocalPlayerSettings.onFirstPersonFullHUDChanged -= OnSettingsChanged;
            LocalPlayerManager.LocalPlayerSettings.onLeftHandedPilotChanged -= OnSettingsChanged;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableUI(bool enable)
        {
            hudAspectController.display = enable;
            modifierDisplayer.EnableUI(enable);
            if (enable)
            {
                SetAspectControllerActive(true);
            }
            else
            {
                // Disabling detaches the controller from its parent rather than only hiding it.
                hudAspectController.RemoveFromHierarchy();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSettingsChanged()
        {
            SetAspectControllerActive(true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAspectControllerActive(bool state)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AbilityStartToggled(Ability ability, bool toggle)
        {
            // Only turret abilities matter; any other ability is ignored.
            if(ability is TurretAbility)
            {
                amInTurret = toggle;
                UnityRuntimeDebug.Log(ToString(), $"in turret {amInTurret}");
                // Entering a turret hides the HUD. Leaving one only updates amInTurret, so showing
                // the HUD again is left to other callers of SetVisibility.
                if (toggle)
                {
                    SetVisibility(false);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVisibility(bool state)
        {
            // Setting enabled triggers OnEnable or OnDisable, which add or remove the settings
            // listeners.
            this.enabled = state;
            //hacky, but works, use resolvedstyle width incase we arent in an aspect ratio
            //went with scale to make transition animatable easier
            hudAspectController.style.scale = new Scale(Vector3.one * (state ? hudAspectController.resolvedStyle.width.ConvertFromDensityToDefaultDPI() / hudAspectController.style.width.value.value : 0f));
            //"Stretch" the main hud, while the aspect controller stays put, keeping the region within the aspect controller still bounded.
            hudAspectController.parent.style.scale = new Scale(Vector3.one * (state ? 1.0f : 2.0f));
            // Display is set last, after both scales have been applied.
            hudAspectController.display = state;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
        }
    }
}
