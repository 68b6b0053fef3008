/*
 * Finds which interactable the camera is aimed at and whether the local player is close enough to
 * use it. RaycastInteractables casts along the camera's forward direction against the interactable
 * layer and has FindInteractable cast again to resolve the component and hit point. It stores the
 * result as Current, then applies per-type rules. Vehicles activate by ray length, and upper-deck
 * objects are dropped for some player situations or angles. Everything else activates by the
 * player's distance to the hit point. ClearCurrentInteractable deactivates and drops Current
 * whenever nothing valid is hit.
 */
using System;
using System.Runtime.CompilerServices;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Objects;
using Opsive.UltimateCharacterController.Game;
using Opsive.UltimateCharacterController.Camera;
using UnityEngine;

namespace SYSALIN.Client.Player.Interactions
{
    public class RaycastHandler
    {
        /// <summary>
        /// Interactable found by the latest cast; its Activated flag follows the range checks.
        /// </summary>
        public AbstractInteractable _current;
        /// <summary>
        /// Set to Current after each successful cast and never cleared on a miss, so it keeps the
        /// last interactable hit.
        /// </summary>
        public AbstractInteractable _last;
        
        public Vector3? _currentIntersectionPoint; 
        public Vector3Int? _currentIntersectionGridPosition;
        
        /// <summary>
        /// Activation reach in world units; the player check compares its square.
        /// </summary>
        public const float DEFAULT_INTERACT_DISTANCE = 2.3f;
        /// <summary>
        /// Hits farther than this from the camera are not treated as interactables.
        /// </summary>
        public const float MAX_INTERACT_DISTANCE = 25f;
        public static readonly LayerMask LayerMask = CGLayers.Interactable;
        
        public AbstractInteractable Current
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._current;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._current = value;
        }

        public AbstractInteractable Last
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._last;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._last = value;
        }

        public Vector3? CurrentIntersectionPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._currentIntersectionPoint;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._currentIntersectionPoint = value;
        }

        public Vector3Int? CurrentIntersectionGridPosition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this._currentIntersectionGridPosition;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._currentIntersectionGridPosition = value;
        }

        public Transform cameraTransform;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RaycastInteractables()
        {
            // The camera transform is found once, from the first CameraController, and reused
            // afterwards.
            if (cameraTransform == null)
            {
                if (ObjectUtility.FindFirstObject<CameraController>(out CameraController camera))
                {
                    cameraTransform = camera.transform;
                }
            }
            
            Vector3 position = cameraTransform.position;
            Vector3 dir = cameraTransform.forward;
            
            // This cast has no length limit; the distance cap applies in IsValidInteractableHit
            // during the second cast.
            if (!Physics.Raycast(position, dir, out var hit, Single.PositiveInfinity, LayerMask))
            {
                ClearCurrentInteractable();
                return false;
            }
            
            // Casts the same ray again to resolve the component; the first hit still supplies
            // distance, point, normal and collider below.
            this.FindInteractable(out AbstractInteractable interactable, out Vector3? worldPos);
            
            if (interactable == null)
            {
                ClearCurrentInteractable();
                return false;
            }

            this.SetHighlightedInteractable(interactable);

            CurrentIntersectionPoint = worldPos;
            // Reset on every cast and filled only when the hit collider is in the cell map.
            CurrentIntersectionGridPosition = null;
            
            if (interactable is VehicleInteractable)
            {
                // Vehicles use the ray length from the camera rather than the player's position,
                // and skip the grid lookup.
                Current.Activated = hit.distance < DEFAULT_INTERACT_DISTANCE;
                Last = Current;
                return true;
            }

            Vector3 playerPos = SYSALIN.Game.Player.Player.Local.transform.position;
            Vector3 hitPoint = hit.point;

            // Squared values avoid a square root: 2.3 × 2.3 = 5.29, so a hit 2 units away (4) is
            // in range and one 2.5 units away (6.25) is not.
            bool withinRange = (playerPos - hitPoint).sqrMagnitude < DEFAULT_INTERACT_DISTANCE * DEFAULT_INTERACT_DISTANCE;

            if (interactable is UpperDeckInteractable upperDeckInteractable)
            {
                // Objects marked for clear view are ignored while the player is in clear view, and
                // those marked for outside are ignored while the player is inside the ship.
                if ((upperDeckInteractable.RestrictToClearview && PlayerState.Local.InClearview.Value) ||
                    (upperDeckInteractable.RestrictToOutside && PlayerOrientation.Instance.IsInsideShip))
                {
                    ClearCurrentInteractable();
                    return false;
                }
                
                bool hasNormal = hit.normal != Vector3.zero;
                bool hitIsAbovePlayer = (hit.point.y - playerPos.y) > 1.8f;
                // True when the direction from the hit to the player lines up with the surface
                // normal by more than the object's threshold.
                bool horizontalDistance = Vector3.Dot((playerPos - hit.point).normalized, hit.normal) > upperDeckInteractable.DOT_THRESHOLD;
                // An out-of-range hit still counts when it lies more than 1.8 units above the
                // player on a surface facing the player.
                bool flatSurface = !withinRange && hasNormal && horizontalDistance && hitIsAbovePlayer;
                // Hits whose normal's vertical part has a magnitude between 0.95 and 1, both
                // excluded, are also kept.
                bool weirdCaseIveFixedButStillHappens = System.Math.Abs(hit.normal.y) is > 0.95f and < 1f;

                // Out-of-range hits that meet neither case are dropped. Kept ones stay inactive,
                // because Activated is set from range below.
                if (!withinRange && !flatSurface && !weirdCaseIveFixedButStillHappens)
                {
                    ClearCurrentInteractable();
                    return false;
                }
            }

            if (Grid.Cells.worldPosToCellCoords.TryGetValue(hit.collider, out Vector3Int value))
            {
                CurrentIntersectionGridPosition = value;
            }

            Current.Activated = withinRange;
            Last = Current;
            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearCurrentInteractable()
        {
            // Does nothing when no interactable is current.
            if (Current is null)
                return;

            Current.Activated = false;
            Current = null;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FindInteractable(out AbstractInteractable interactable, out Vector3? worldPos)
        {
            Vector3 pos = cameraTransform.position;
            Vector3 dir = cameraTransform.forward;

            // The return value is ignored; on a miss the hit has a null collider, which
            // IsValidInteractableHit rejects.
            Physics.Raycast(pos, dir, out var hit, Mathf.Infinity, LayerMask);

            if (IsValidInteractableHit(hit.collider, hit.distance, out interactable))
            {
                worldPos = hit.point;
                return;
            }
            
            worldPos = null;
        }
        
        /**
         * Checks that an AbstractInteractable is present on the given collider, and that its position is withing the
         * max interact distance of the raycast origin.
         */
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsValidInteractableHit(Collider collider, float distance, out AbstractInteractable interactable)
        {
            // Checks in order: no collider, distance beyond MAX_INTERACT_DISTANCE, then no
            // AbstractInteractable component. The first two return false with a null interactable.
            if (collider is null)
            {
                interactable = default;
                return false;
            }
            
            if (distance > MAX_INTERACT_DISTANCE)
            {
                interactable = default;
                return false;
            }

            // TryGetComponent sets the out value itself, null when the component is absent.
            if (!collider.TryGetComponent(out interactable))
            {
                return false;
            }

            return true;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHighlightedInteractable(AbstractInteractable interactable)
        {
            Current = interactable;
        }
    }
}
