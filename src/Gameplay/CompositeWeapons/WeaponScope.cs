/*
 * A weapon scope that registers with the module's pivot as an input receiver while enabled, once
 * Init has linked it, and passes scope-control actions on through OnScopeInput. While the scope
 * button is held, it scales the control camera's field of view by ZoomInModifier and sets the
 * pivot's RotationZoomModifier to the inverse. UpdateAimAssist picks an aim point from the
 * weapon's target, its aim-assist target or an aim-assist search, and sends it by RPC.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Space;
using Cinemachine;
using Gameplay.Utilities;
using UnityEngine;

namespace Gameplay.CompositeWeapons
{
    public partial class WeaponScope
        : WeaponElement, IReceiveWeaponInput, IModifierSource, IWeaponMirrorAware
    {
        /// <summary>
        /// The prefab the weapon builds this element from: the element itself.
        /// </summary>
        public WeaponScope ElementPrefab => this;

        public StatMod[] ZoomedInStatModifiers;
        public Action<Vector2> OnScopeInput;

        [HideInInspector]
        public WeaponPivot Pivot;

        public CinemachineVirtualCamera ControlFeedCamera;

        public bool ShowAimAssist;

        [SerializeField]
        public ModifiableFloat ZoomInModifier;

        [SerializeField]
        public float zoomSpeed;

        [NonSerialized]
        public bool IsZoomed;

        [SerializeField]
        public float _defaultFov;

        /// <summary>
        /// Tells whether the control camera component is enabled.
        /// </summary>
        public bool IsActive => ControlFeedCamera.enabled;

        public bool active;

        [NonSerialized]
        public Dictionary<SpaceCraft, Vector3> AimAssistTargets = new Dictionary<SpaceCraft, Vector3>();

        public override void Init(CompositeWeaponModule module)
        {
            base.Init(module);
            // Pivot comes from the module, so OnEnable finds it null if it runs before Init.
            Pivot = module.pivot;
            // The lens field of view at Init is kept as the unzoomed value.
            _defaultFov = ControlFeedCamera.m_Lens.FieldOfView;

            foreach (var mod in ZoomedInStatModifiers)
            {
                // Each zoomed-in stat adds a scalar of its reciprocal: a value of 4 adds 0.25.
                ZoomInModifier.AddModifier(FloatModifier.ScalarModifier(1.0f / mod.value));
            }
        }

        public void OnEnable()
        {
            // Without a pivot it only logs, and the scope stays off the receiver list until it is
            // enabled again after Init.
            if (Pivot == null)
            {
                Debug.LogError("Need a reference to a pivot to consume inputs");
                return;
            }

            Pivot.AddWeaponInputReceiver(this);
        }

        public void OnDisable()
        {
            if (Pivot == null)
            {
                Debug.LogError("Need a reference to a pivot to consume inputs");
                return;
            }

            // Undoes OnEnable, so the pivot stops forwarding input to a disabled scope.
            Pivot.RemoveWeaponInputReceiver(this);
        }

        public void SetMirrorPosition(bool isTop, IWeaponMirrorAware otherSide)
        {
            var otherScope = otherSide as WeaponScope;

            if (otherScope == null)
            {
                return;
            }

            // The mirrored scope takes the partner's Animator.
            Animator = otherScope.Animator;
        }

        public void SetAsActiveSide(bool isActive)
        {
        }

        public void ControllerUpdate(bool localController)
        {
            // For the local controller, the camera object's layer follows ShowAimAssist; for
            // everyone else the camera's Cinemachine priority drops to 0, so a camera with a
            // higher priority wins.
            if (localController)
            {
                if (ShowAimAssist)
                {
                    ControlFeedCamera.VirtualCameraGameObject.layer = LayerConsts.CINEMACHINE_RENDER_MASK;
                }
                else
                {
                    ControlFeedCamera.VirtualCameraGameObject.layer = 0;
                }
            }
            else
            {
                ControlFeedCamera.Priority = 0;
            }
        }

        public void OnWeaponInput(WeaponActionType type, object data)
        {
            // Only scope-control actions are handled, and their data must be a boxed Vector2.
            if (type != WeaponActionType.TorpedoScopeControls)
            {
                return;
            }

            if (OnScopeInput != null)
            {
                OnScopeInput.Invoke((Vector2)data);
            }
        }

        public void UpdateRotationZoomModifier(bool isZoomed)
        {
            if (isZoomed)
            {
                // If ZoomInModifier resolves to 0.25, the pivot's modifier becomes 4; unzoomed it
                // is 1.
                Pivot.RotationZoomModifier = 1f / ZoomInModifier;
            }
            else
            {
                Pivot.RotationZoomModifier = 1f;
            }
        }

        public void Update()
        {
            // Zoom changes only when the button changes state, so the field of view and the pivot
            // modifier aren't rewritten every frame; with a 60 degree default and ZoomInModifier
            // at 0.25, the zoomed view is 15 degrees.
            if (InputManager.IsScopeActiveButtonPressed() && !IsZoomed)
            {
                IsZoomed = true;
                ControlFeedCamera.m_Lens.FieldOfView = _defaultFov * ZoomInModifier;

                // Skips the pivot update when there is no source module.
                if (!(SourceModule == null))
                    UpdateRotationZoomModifier(IsZoomed);
            }
            else
            if (!InputManager.IsScopeActiveButtonPressed() && IsZoomed)
            {
                IsZoomed = false;
                ControlFeedCamera.m_Lens.FieldOfView = _defaultFov;

                if (!(SourceModule == null))
                    UpdateRotationZoomModifier(IsZoomed);
            }
        }

        public void UpdateAimAssist()
        {
            // Runs only while that input is held.
            if (InputManager.IsBarrelCenterTemporaryRotationLimitDown())
            {
                // The orbit rigidbody on the current target, used below as the fallback for
                // AssistTarget.
                var ort = CompositeWeapon.Target.transform.SharedComponent<SYSALIN.Objects.OrbitRigidbody>();

                if (CompositeWeapon.Target)
                {
                    // Predicts the target two seconds ahead from its velocity: a target at
                    // (0,0,100) moving at (10,0,0) gives an aim point of (20,0,100).
                    var loc =
                        CompositeWeapon.Target.transform.position + CompositeWeapon.Target.OrbitLogic.Velocity * 2;

                    // Each branch replaces the dictionary with one that holds a single entry.
                    AimAssistTargets = new Dictionary<SpaceCraft, Vector3>();
                    AimAssistTargets.Add(CompositeWeapon.Target, loc);

                    CompositeWeapon.AimAssistTargetRpc(loc, CompositeWeapon.Target, null);
                    return;
                }

                if (CompositeWeapon.TargetAimAssist != null)
                {
                    // The aim-assist target is predicted ahead by AimAssist.LocationPrediction
                    // instead of two seconds.
                    var loc =
                        CompositeWeapon.TargetAimAssist.transform.position +
                        CompositeWeapon.TargetAimAssist.OrbitLogic.Velocity * AimAssist.LocationPrediction;

                    AimAssistTargets = new Dictionary<SpaceCraft, Vector3>();
                    AimAssistTargets.Add(CompositeWeapon.TargetAimAssist, loc);

                    CompositeWeapon.AimAssistTargetRpc(loc, null, CompositeWeapon.TargetAimAssist);
                    return;
                }

                Dictionary<SpaceCraft, Vector3> targets;
                // AssistTarget is tried only when Run returns false and an orbit rigidbody was
                // found.
                if (!AimAssist.Run(out targets) && ort)
                {
                    AimAssist.AssistTarget(ort, out targets);
                }

                AimAssistTargets = targets;

                // Sends the RPC for the first entry that TryGetAimAssistTargetFor resolves, then
                // stops.
                foreach (var target in AimAssistTargets)
                {
                    if (TryGetAimAssistTargetFor(target.Key, out var assistedTarget))
                    {
                        CompositeWeapon.AimAssistTargetRpc(assistedTarget, target.Key, null);
                        return;
                    }
                }
            }
        }

        public bool TryGetAimAssistTargetFor(OrbitObject target, out Vector3 aimAssistTarget)
        {
            // Looks the entry up by the target's ScObj, so only targets whose ScObj is a key in
            // AimAssistTargets are found.
            if (AimAssistTargets.TryGetValue(target.ScObj, out aimAssistTarget)) return true;
            return false;
        }

        public void Aim(Vector2 moveDelta)
        {
        }
    }
}
