using System;
using System.Collections.Generic;
using SYSALIN.Network;
using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Modules.PayloadLauncher;
using UnityEngine;
using UnityEngine.InputSystem;

namespace SYSALIN.Space
{
    public partial class SpaceCraft
    {
        public SYSALIN.Ship.Modules.Helm _helmModule;
        public CruiseControlModule _cruiseModule;
        public ShipCameraHolder _cameraHolder;

        /// <summary>
        /// The craft's helm module (the first one under the craft).
        /// </summary>
        public SYSALIN.Ship.Modules.Helm Helm =>
            _helmModule != null ? _helmModule : (_helmModule = GetComponentInChildren<SYSALIN.Ship.Modules.Helm>());

        /// <summary>
        /// The craft's cruise control module (the first one under the craft).
        /// </summary>
        public CruiseControlModule Cruise =>
            _cruiseModule != null ? _cruiseModule : (_cruiseModule = GetComponentInChildren<CruiseControlModule>());

        /// <summary>
        /// Published when the craft's hull is destroyed.
        /// </summary>
        public readonly Channel OnHullDestroyed = new Channel();

        /// <summary>
        /// Published when the craft jumps.
        /// </summary>
        public readonly Channel OnJump = new Channel();

        /// <summary>
        /// Published with the new docked state when the craft docks or undocks.
        /// </summary>
        public readonly Channel<bool> OnDockedChange = new Channel<bool>();

        /// <summary>
        /// Holds the helm's input actions.
        /// </summary>
        public ShipEffectsDriver effectsDriver = new ShipEffectsDriver();

        /// <summary>
        /// The pilot's launcher and camera commands and the launcher selection state.
        /// </summary>
        public ShipCommandInput commandInput = new ShipCommandInput();

        /// <summary>
        /// What the craft has targeted.
        /// </summary>
        public ShipTargetingSystem TargetingSystem = new ShipTargetingSystem();

        /// <summary>
        /// The craft's ship camera holder (the first one under the craft).
        /// </summary>
        public ShipCameraHolder CameraHolder =>
            _cameraHolder != null ? _cameraHolder : (_cameraHolder = GetComponentInChildren<ShipCameraHolder>());

        /// <summary>
        /// Whether the craft is the selected (flown) one; a NotSelected craft does not fire.
        /// </summary>
        public SpacecraftState State = SpacecraftState.Selected;
    }

    /// <summary>
    /// Whether a craft is the one being flown.
    /// </summary>
    public enum SpacecraftState
    {
        Selected,
        NotSelected
    }

    /// <summary>
    /// The helm input actions of a craft.
    /// </summary>
    public class HelmInputActionReferences
    {
        public InputActionReference ActivateThrusters;
        public InputActionReference RotateLeft;
        public InputActionReference RotateRight;
        public InputActionReference MoveLeft;
        public InputActionReference MoveRight;
        public InputActionReference MoveForward;
        public InputActionReference MoveBack;
        public InputActionReference Ascend;
        public InputActionReference Descend;
        public InputActionReference ExternalCamera;
        public InputActionReference CruiseToggle;
    }

    /// <summary>
    /// The craft's effects driver as the helm sees it: it holds the helm input actions.
    /// </summary>
    [Serializable]
    public class ShipEffectsDriver
    {
        public HelmInputActionReferences HelmInputActionReferences = new HelmInputActionReferences();
    }

    /// <summary>
    /// One pilot command: the input action that triggers it.
    /// </summary>
    [Serializable]
    public class CommandInputAction
    {
        public InputAction Action;
    }

    /// <summary>
    /// The pilot's launcher and camera commands, and the launcher state the helm keeps on the
    /// craft: whether a weapon is firing, which launcher is selected and when it last fired.
    /// </summary>
    [Serializable]
    public class ShipCommandInput
    {
        public CommandInputAction FireLauncher = new CommandInputAction();
        public CommandInputAction FireSelectedLauncher = new CommandInputAction();
        public CommandInputAction SelectNextLauncherDownwards = new CommandInputAction();
        public CommandInputAction SelectNextLauncherUpwards = new CommandInputAction();
        public CommandInputAction CameraRotateVertical = new CommandInputAction();
        public CommandInputAction CameraRotateHorizontal = new CommandInputAction();
        public bool firingWeapon;
        public int selectedLauncherIndex;
        public float fireTime;

        /// <summary>
        /// Raised with the selected launcher index and the last fire time when the UI should
        /// show the launcher state again.
        /// </summary>
        public event System.Action<int, float> SelectedLauncherUIChanged;

        public void UpdateSelectedLauncherInUI()
        {
            SelectedLauncherUIChanged?.Invoke(selectedLauncherIndex, fireTime);
        }
    }

    /// <summary>
    /// What a craft has targeted.
    /// </summary>
    [Serializable]
    public class ShipTargetingSystem
    {
        public OrbitObject Selected;
    }

    /// <summary>
    /// Which radar a launcher's detector belongs to.
    /// </summary>
    public enum RadarId
    {
        Main,
        Secondary
    }

    /// <summary>
    /// The radar detector a launcher aims with.
    /// </summary>
    [Serializable]
    public class RadarDetector
    {
        public RadarId Id;
    }

    /// <summary>
    /// A launcher of a craft as the helm fires it: wraps the payload launcher module, keeps the
    /// target and local direction of the last shot.
    /// </summary>
    public class ShipLauncher
    {
        public PayloadLauncherModule Module;
        public bool IsMissileLauncher;
        public RadarDetector Detector = new RadarDetector();
        public Transform NextFiringPosition;
        public OrbitObject LastTarget;
        public Vector3 LastDirection;

        public bool TryFire(InputAction.CallbackContext context, OrbitObject target, Vector3 localDirection)
        {
            LastTarget = target;
            LastDirection = localDirection;
            return Module != null && Module.TryFire();
        }
    }

    /// <summary>
    /// One launcher slot of a craft.
    /// </summary>
    public class LauncherSlot
    {
        public ShipLauncher Launcher;
    }

    /// <summary>
    /// The launcher slots of a craft, in selection order.
    /// </summary>
    public class LauncherBankSet
    {
        public List<LauncherSlot> Launchers = new List<LauncherSlot>();
    }

    /// <summary>
    /// Cached lookups of a craft, registered as a spacecraft system: the launchers under the craft.
    /// </summary>
    public class SpacecraftCache : MonoBehaviour, ISpacecraftSystem
    {
        public LauncherBankSet LauncherBanks = new LauncherBankSet();

        public void Awake()
        {
            foreach (var module in GetComponentsInChildren<PayloadLauncherModule>())
            {
                LauncherBanks.Launchers.Add(new LauncherSlot
                {
                    Launcher = new ShipLauncher { Module = module, NextFiringPosition = module.transform }
                });
            }

            var craft = GetComponentInParent<SpaceCraft>();
            if (craft != null)
                craft.RegisterSystem(this);
        }
    }

    /// <summary>
    /// A craft flown by an NPC.
    /// </summary>
    public class NPCSpaceCraft : SpaceCraft
    {
    }

    /// <summary>
    /// Holds the ship camera and turns it on the pilot's camera input.
    /// </summary>
    public class ShipCameraHolder : MonoBehaviour
    {
        public Camera AttachedCamera;
        public float sensitivity = 1f;

        public void RotateVertical(InputAction.CallbackContext context)
        {
            transform.Rotate(-context.ReadValue<float>() * sensitivity, 0f, 0f, UnityEngine.Space.Self);
        }

        public void RotateHorizontal(InputAction.CallbackContext context)
        {
            transform.Rotate(0f, context.ReadValue<float>() * sensitivity, 0f, UnityEngine.Space.World);
        }
    }
}

/// <summary>
/// Head sway of a character: the helm turns it off and on.
/// </summary>
public class HeadLook : MonoBehaviour
{
}
