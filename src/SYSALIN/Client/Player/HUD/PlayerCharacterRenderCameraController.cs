/*
 * Controls the camera and models that render the local player's character and jetpack for the HUD.
 * Start builds the jetpack visuals and subscribes to weapon zoom, weapon changes, loadout terminal
 * close-ups and player property updates, and OnDestroy removes each of these. Customization
 * updates are compared against locallyChangedProps, which holds the last values seen. The visuals
 * are then re-initialized or rebuilt through ResetJetpack, which remembers the jetpack and trail
 * GUIDs it last built so unchanged selections are not rebuilt.
 */
using System.Runtime.CompilerServices;
using ResourceAssets;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UI;
using UI.PersonalLoadout;
using UnityEngine;
using SYSALIN.Client.Ship;
using SYSALIN.Space;
using SYSALIN.Game;
using SYSALIN.Network;
using ExitGames.Client.Photon;
using Gameplay.CompositeWeapons;
using Photon.Pun;
using Photon.Realtime;
using PlayFab.ClientModels;
using UnityEngine.PlayerLoop;

namespace SYSALIN.Client.Player.HUD
{
    public class PlayerCharacterRenderCameraController : MonoBehaviour
    {
        [SerializeField]
        public Camera cam;

        [SerializeField]
        public Transform zoomOutPosition;

        [SerializeField]
        public float duration;

        [SerializeField]
        public GameObject[] visibilityToggledObjects;

        [SerializeField]
        public GameObject playerCharacterModel;

        [SerializeField]
        public GameObject playerJetpackModel;

        public readonly AutoUnsubscribeCollection _listeners = new AutoUnsubscribeCollection();

        public Tweener _tween;

        public float _distance;
        
        public JetpackVisualsController currentlyInstantiatedJetpackVisuals;
        public GUIDUnion currentlyInstantiatedJetpackGuid = new GUIDUnion("");
        public GUIDUnion currentInstantiatedTrailGuid = new GUIDUnion("");

        /// <summary>
        /// Holds the last customization value merged in for each property key, so repeated values
        /// can be ignored.
        /// </summary>
        public Dictionary<string, GUIDUnion> locallyChangedProps = new Dictionary<string, GUIDUnion>();
        public GUIDUnion JetpackGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BetterPlayerControl.MyPlayer.CustomProperties.Customization.Jetpack;
        }

        public GUIDUnion ColorGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BetterPlayerControl.MyPlayer.CustomProperties.Customization.Color;
        }
        
        public GUIDUnion TrailsGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => BetterPlayerControl.MyPlayer.CustomProperties.Customization.Trails;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // The argument picks trail or non-trail effects depending on whether the stored trail
            // GUID differs from default.
            ResetJetpack(currentInstantiatedTrailGuid != default);

            if (HUD_WeaponControlScreen.Instance)
            {
                HUD_WeaponControlScreen.Instance.OnWeaponZoomActive += SetVisibility;
            }

            if (HUD_WeaponInteractionGizmo.Instance)
            {
                HUD_WeaponInteractionGizmo.Instance.OnWeaponChanged += OnWeaponChanged;
            }

            // These subscriptions are removed in OnDestroy.
            BetterPlayerControl.MyPlayer._characterController.OnPersonalLoadoutTerminalCloseUp += OnPersonalLoadoutTerminalCloseUp;
            PlayerClientEvent.PropertyUpdate += OnPlayerLocalCustomizationUpdate;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDestroy()
        {
            if (HUD_WeaponControlScreen.Instance)
            {
                HUD_WeaponControlScreen.Instance.OnWeaponZoomActive -= SetVisibility;
            }
            if (HUD_WeaponInteractionGizmo.Instance)
            {
                HUD_WeaponInteractionGizmo.Instance.OnWeaponChanged -= OnWeaponChanged;
            }
            // The unsubscribe is guarded so it is skipped when no local player exists. The static
            // PropertyUpdate handler is removed in every case.
            if (BetterPlayerControl.MyPlayer != null)
            {
                BetterPlayerControl.MyPlayer._characterController.OnPersonalLoadoutTerminalCloseUp -= OnPersonalLoadoutTerminalCloseUp;
            }
            PlayerClientEvent.PropertyUpdate -= OnPlayerLocalCustomizationUpdate;
            this._listeners.UnsubscribeAll();
            this._tween?.Kill();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnWeaponChanged(CompositeWeaponModule weaponModule)
        {
            // Make this WeaponViewpoint the primary camera
            if (weaponModule && weaponModule.CompositeWeapon)
            {
                // Only a module that carries a composite weapon switches the secondary cameras to
                // this camera.
                SecondaryCameras.CycleTo(cam);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVisibility(bool enabled)
        {
            // Zooming in shows the toggled objects and tweens _distance to 0 over duration.
            // Zooming out hides them and tweens to 1. The previous tween is killed first so two
            // tweens never drive the value at once.
            visibilityToggledObjects.ForEach(row => row.SetActive(enabled));
            _tween?.Kill();
            _tween = DOTween.To(
                () => _distance, distance => _distance = distance,
                enabled ? 0 : 1, duration
            );
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPersonalLoadoutTerminalCloseUp(FocusCategoryInfo focusCategoryInfo)
        {
            // The character model is hidden only while the close-up targets character
            // customization.
            playerCharacterModel.SetActive(focusCategoryInfo.TargetCategory!= FocusCategory.CHARACTER_CUSTOMIZATION);
            ToolTipPopup.Instance.Hide(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetJetpack(bool jetpackTrailsSelected)
        {
            var player = BetterPlayerControl.MyPlayer;
            var jetpackAsset = player._characterController.ControllerAssets.GetActiveJetpackAsset();
            // The trail GUID is remembered only when trail effects are built, and set to default
            // otherwise. The next customization update compares against it.
            currentInstantiatedTrailGuid = jetpackTrailsSelected ? TrailsGuid : default;
            // The assignment inside the comparison stores the current jetpack GUID and reports
            // whether it differs from the one last built.
            var didChangeGuid = currentlyInstantiatedJetpackGuid != (currentlyInstantiatedJetpackGuid = JetpackGuid);
            // Nothing is rebuilt when the jetpack GUID is unchanged and the existing visuals do
            // not need a refresh.
            if (!didChangeGuid && 
                currentlyInstantiatedJetpackVisuals &&
                currentlyInstantiatedJetpackVisuals.RequiresRefresh == false)
            {
                return;
            }

            if (currentlyInstantiatedJetpackVisuals)
            {
                // The old visuals are destroyed even when no new asset is available. The field
                // then tests false, so the next call builds again.
                Destroy(currentlyInstantiatedJetpackVisuals.gameObject);
            }
            
            if (jetpackAsset && jetpackAsset._GameObject)
            {
                // Trail mode keeps only VFX handlers whose name contains "Trails"; otherwise only
                // handlers without it are kept.
                var asset = jetpackTrailsSelected 
                    ? jetpackAsset._GameObject.GetMonoBehaviourDefList<VFXHandler>()
                        .Where(row => row._name.Contains("Trails"))
                        .ToArray()
                    : jetpackAsset._GameObject.GetMonoBehaviourDefList<VFXHandler>()
                        .Where(row => !row._name.Contains("Trails"))
                        .ToArray()
                        ;
                var jetpackGo = Jetpack.InstantiateJetpackVisuals(asset, playerJetpackModel.transform);
                currentlyInstantiatedJetpackVisuals = jetpackGo
                    .AddOrGetComponent<JetpackVisualsController>();
                currentlyInstantiatedJetpackVisuals.Initialize();
                // Freshly built visuals start with no pending refresh.
                currentlyInstantiatedJetpackVisuals.RequiresRefresh = false;
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPlayerLocalCustomizationUpdate(Hashtable changedProps)
        {
            // Works on a copy, so removing unchanged keys does not alter the table passed in by
            // the caller.
            var keys = new Hashtable(changedProps);
            
            var args = new object[]
            {
                JetpackGuid,
                ColorGuid,
                TrailsGuid
            };
            if (currentlyInstantiatedJetpackVisuals)
            {
                // Iterates a snapshot of the keys because the loop removes entries from the table.
                foreach (var key in new List<object>(keys.Keys))
                {
                    // A key is dropped when its stored value equals the new value, or equals
                    // default while the visuals await a refresh. Example: if the last update
                    // stored jetpack X and this one also sends X, that key is removed and cannot
                    // trigger a rebuild below.
                    if (locallyChangedProps.Get(key as String).Equals(currentlyInstantiatedJetpackVisuals.RequiresRefresh ? default : keys[key]))
                    {
                        keys.Remove(key);
                    }
                    
                    switch (key)
                    {
                        // A jetpack change clears the refresh flag, a color change sets it, and
                        // other keys leave it as it was.
                        case PlayerCustomProperties.PROP_EQUIPPED_JETPACK:
                        {
                            currentlyInstantiatedJetpackVisuals.RequiresRefresh = false;
                            break;
                        }
                        case PlayerCustomProperties.PROP_EQUIPPED_COLOR:
                        {
                            currentlyInstantiatedJetpackVisuals.RequiresRefresh = true;
                            break;
                        }
                        default:
                        {
                            continue;
                        }
                    }
                }
                
                // A pending refresh re-initializes the current visuals in place. The flag stays
                // set, which also stops ResetJetpack from returning early.
                if(currentlyInstantiatedJetpackVisuals.RequiresRefresh == true)
                {
                    currentlyInstantiatedJetpackVisuals.Initialize();
                }
            }

            if (keys.ContainsKey(PlayerCustomProperties.PROP_EQUIPPED_JETPACK) ||
                keys.ContainsKey(PlayerCustomProperties.PROP_EQUIPPED_COLOR) ||
                keys.ContainsKey(PlayerCustomProperties.PROP_EQUIPPED_TRAILS))
            {
                // Trail effects are built only when a color is set and the trail GUID differs from
                // the one last built.
                ResetJetpack(ColorGuid != default && currentInstantiatedTrailGuid != TrailsGuid);
            }

            // Only the keys that survived the filtering are recorded as the new last-seen values.
            locallyChangedProps.Merge(keys.ConvertToDictionaryType(string.Empty, Guid.Empty));
            
        }
    }
}
