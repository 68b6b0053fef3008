/*
 * Shows keybind hints for the current interaction mode while the ship camera is first-person
 * outside FPS mode. Start waits for ClientInventory, then subscribes to the controller's
 * PrimaryItemMode and applies the current value. Mode changes and external camera switches both
 * resolve an InteractionInfo through GetInteractionInfoFromMode and, when one exists, call Show.
 * Show rebuilds the hints in UpdateKeybinds, which reuses pooled KeyBindVE elements tracked in
 * usedKeybinds, then hides them while the dialogue HUD is up. lastMode keeps the last mode seen,
 * so a camera toggle can recompute without a new mode event.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Network;
using Client.Player.Interactions;
using Gameplay.Helm;
using Opsive.UltimateCharacterController.AddOns.Multiplayer.PhotonPun;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UI.Core;
using UnityEngine;
using UnityEngine.Pool;
using UnityEngine.Rendering;
using UnityEngine.UIElements;

namespace UI.MainHUD
{
    public class HUDInteractionInfo : HUDElement
    {
        /// <summary>
        /// Pool callbacks: Get clears the element's hint with SetHint(null), and Release sets its
        /// display to None. UpdateKeybinds relies on that None display to tell a released and
        /// reused element from a freshly created one.
        /// </summary>
        public ObjectPool<KeyBindVE> vePool = new ObjectPool<KeyBindVE>(() => new KeyBindVE(),
            keybindVe => keybindVe.SetHint(null),
            keybindVe => keybindVe.style.display = DisplayStyle.None);

        public AutoUnsubscribeCollection _listeners = new();
        /// <summary>
        /// Holds one element per InteractionDescription on screen. UpdateKeybinds adds the entries,
        /// and only Hide removes them, returning each element to vePool.
        /// </summary>
        public Dictionary<InteractionDescription, KeyBindVE> usedKeybinds = new();
        public InteractionMode lastMode;

        /// <summary>
        /// Inspector table mapping an interaction mode to its hint set; GetInteractionInfoFromMode
        /// takes the first entry whose Mode matches.
        /// </summary>
        [SerializeField] public SpecialInteractionMode[] specialInteractionModes;

        [System.Serializable]
        public class SpecialInteractionMode
        {
            public InteractionMode Mode;
            public InteractionInfo SpecialInteractionModeInfo;
        }

        public IEnumerator Start()
        {
            yield return new WaitUntil(() => ClientInventory.Instance != null);

            FpsCharacterController.Instance.PrimaryItemMode.Subscribe(_listeners, OnInteractionModeChanged);
            OnInteractionModeChanged(FpsCharacterController.Instance.PrimaryItemMode.Value);

            ShipExternalCamera.Instance.eventSwitch += OnShipExternalViewToggle;
        }

        public void OnDestroy() => _listeners.UnsubscribeAll();

        public void OnInteractionModeChanged(InteractionMode mode)
        {
            lastMode = mode;
            InteractionInfo info = GetInteractionInfoFromMode(mode);
            if (info != null)
            {
                Show(info);
            }
        }

        public void OnShipExternalViewToggle(ShipExternalCamera.CameraType cameraType)
        {
            HUDGroup currentGroup = _context.HUD.HUDStateMachine.CurrentState.Groups;

            // The docking HUD takes precedence: a camera switch while the Docking group is active
            // leaves the hints as they are.
            if((currentGroup & HUDGroup.Docking) != 0)
            {
                return;
            }


            InteractionInfo info = GetInteractionInfoFromMode(lastMode);
            if (info != null)
            {
                Show(info);
            }
        }

        public InteractionInfo GetInteractionInfoFromMode(InteractionMode mode)
        {
            // Hints exist only outside FPS mode with the ship camera in first-person, and then
            // only when the target camera type has the Observation or CameraDrone flag. Every
            // other case yields null, so callers skip Show.
            if (!FpsManager.Instance.fpsMode && ShipExternalCamera.Instance.isFirstPerson)
            {
                bool isInteractionHUD = (ShipExternalCamera.Instance.TargetCameraType & (ShipExternalCamera.CameraType.Observation | ShipExternalCamera.CameraType.CameraDrone)) != 0;
                // The entry is matched against the controller's current PrimaryItemMode value.
                // With no matching entry, FirstOrDefault gives null and ?. passes that null on.
                return isInteractionHUD ? specialInteractionModes.FirstOrDefault(o => o.Mode == FpsCharacterController.Instance.PrimaryItemMode.Value)?.SpecialInteractionModeInfo : null;
            }
            return null;
        }

        public void Hide(InteractionInfo info)
        {
            // Descriptions that were never shown are skipped. Released elements are hidden by the
            // pool's release callback.
            info.Interactions.ForEach(h =>
            {
                if (usedKeybinds.TryGetValue(h, out KeyBindVE ve))
                {
                    vePool.Release(ve);
                    usedKeybinds.Remove(h);
                }
            });
        }

        public void Show(InteractionInfo info)
        {
            UpdateKeybinds();

            HUDGroup currentGroup = _context.HUD.HUDStateMachine.CurrentState.Groups;
            // Visibility rather than display is toggled, so the hints keep their layout space
            // while the DialogueHUD group hides them.
            SetKeybindsVisibility((currentGroup & HUDGroup.DialogueHUD) == 0);
        }

        public void UpdateKeybinds()
        {
            // Works from lastMode, so it can run after any mode or camera change; it returns when
            // the current camera state yields no hint set.
            InteractionInfo info = GetInteractionInfoFromMode(lastMode);
            if (info == null)
            {
                return;
            }

            info.Interactions.ForEach(h =>
            {
                if (!usedKeybinds.TryGetValue(h, out KeyBindVE ve))
                {
                    ve = vePool.Get();
                    ve.keyContainer.Clear();
                    // A pooled element whose display is None was released earlier and gets
                    // HUDAlerts.blinkSpeed; any other element gets float.MaxValue. Display is
                    // switched to Flex only after this check, so the order matters.
                    ve.SetHint(h, ve.style.display == DisplayStyle.None ? HUDAlerts.blinkSpeed : float.MaxValue);
                    ve.style.display = DisplayStyle.Flex;
                    usedKeybinds.Add(h, ve);
                }
                else
                {
                    // The description is already on screen, so only the hint content is refreshed
                    // and the same element stays.
                    ve.SetHint(h);
                }
            });
        }

        public void SetKeybindsVisibility(bool showKeybinds)
        {
            usedKeybinds.Values.ForEach(v => v.style.visibility = showKeybinds ? UnityEngine.UIElements.Visibility.Visible : UnityEngine.UIElements.Visibility.Hidden);
        }

    }
}
