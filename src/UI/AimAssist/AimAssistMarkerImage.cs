using SYSALIN.Space;
using Gameplay.CompositeWeapons;
using System.Collections;
using System.Collections.Generic;
using UI.Settings;
using UnityEngine;
using UnityEngine.Pool;
using UnityEngine.UIElements;

namespace UI.AimAssist
{
    /// <summary>
    /// Screen marker tied to one spacecraft; its world position always follows that craft's
    /// transform.
    /// </summary>
    public class AimAssistMarkerVE : BaseMarkerVE
    {
        public Vector3 AimAssistReticlePosition;
        public Vector3 CurrentReticleVelocity;

        public SpaceCraft SpaceCraft;

        /// <summary>
        /// Reading this before Init, or after the craft is destroyed, fails because SpaceCraft is
        /// not checked.
        /// </summary>
        public override Vector3 WorldPos => SpaceCraft.transform.position;

        public void Init(SpaceCraft spaceCraft)
        {
            Visible = true;

            SpaceCraft = spaceCraft;
        }

        public void Dispose()
        {
            if (this == null)
                return;

            if (SpaceCraft == null)
                return;
        }

        public class AimAssistMarkerUxmlTraits : UxmlTraits
        {
            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
            }
        }
    }

    /// <summary>
    /// Keeps one pooled marker per spacecraft and follows the space manager's create and remove
    /// events.
    /// </summary>
    public class AimAssistMarkerViewer : MarkerPositioner
    {
        public VisualTreeAsset Prefab;

        [Header("Fading")] public float OpacityCap = 0.75f;
        public float MinOpacityDistance = 2.5f;
        public float MaxOpacityDistance = 3.5f;
        public ObjectPool<AimAssistMarkerVE> prefabPool;

        public Dictionary<SpaceCraft, AimAssistMarkerVE> markers;
        public AimAssistMarkerVE aimAssistTargetIndicator;

        public WeaponScope activeScope;
        public bool uiActive;

        public IEnumerator Start()
        {
            markers = new Dictionary<SpaceCraft, AimAssistMarkerVE>();
            // The pool hands out markers through PoolCreateMarker, PoolGetMarker and
            // PoolReleaseMarker, which add them to the container and toggle them.
            prefabPool = new ObjectPool<AimAssistMarkerVE>(PoolCreateMarker, PoolGetMarker, PoolReleaseMarker);

            activeScope = null;
            uiActive = false;

            yield break;
        }

        public void OnEnable()
        {
            // OnEnable can run before Start, so a craft created at that point reaches CreateMarker
            // while markers is still null.
            SpaceManager.Instance.SpaceCraftCreated += CreateMarker;
            SpaceManager.Instance.spaceCraftRemoved += MarkerRemoved;
        }

        public void OnDisable()
        {
            DisableAllTrackedLocks();

            // Every known craft is released through MarkerRemoved before the map is cleared, so
            // pooled markers are not left enabled.
            if (!SpaceManager.Instance._crafts.IsNullOrEmpty())
                foreach (var spaceCraft in SpaceManager.Instance._crafts)
                    MarkerRemoved(spaceCraft);

            markers?.Clear();

            activeScope = null;
            uiActive = false;
        }

        public void LateUpdate()
        {
            SetOpacity(new List<AimAssistMarkerVE>());
        }

        public void SetOpacity(List<AimAssistMarkerVE> markersToPosition)
        {
        }


        public void OnLocalWeaponControlToggled(CompositeWeaponModule turret, bool used)
        {
            if (used)
                SetActiveScope(turret);
        }

        public void DisableAllTrackedLocks()
        {
        }

        public void ScopeChanged()
        {
        }

        /// <summary>
        /// The pool is cleared on every call, even when the scope turns out to be unchanged.
        /// </summary>
        public void SetActiveScope(CompositeWeaponModule turret)
        {
            prefabPool.Clear();

            WeaponScope scope = turret != null ? turret.GetComponent<WeaponScope>() : null;

            if (scope == activeScope)
                return;

            DisableAllTrackedLocks();

            activeScope = scope;

            List<AimAssistMarkerVE> toPosition = new List<AimAssistMarkerVE>();

            if (uiActive)
            {
                UpdateReticles();

                // When the UI is active this needs both an active scope and a target indicator; a
                // null turret leaves activeScope null here.
                aimAssistTargetIndicator.AimAssistReticlePosition = activeScope.AimAssistTargetPosition;
                toPosition.Add(aimAssistTargetIndicator);
            }
        }

        public void UpdateReticles()
        {
        }

        /// <summary>
        /// Idempotent per craft: a second create event for the same craft returns the existing
        /// marker and takes nothing from the pool.
        /// </summary>
        public AimAssistMarkerVE CreateMarker(SpaceCraft spaceCraft)
        {
            // If we already have a marker for the craft, return that marker
            if (markers.TryGetValue(spaceCraft, out AimAssistMarkerVE found))
                return found;

            AimAssistMarkerVE markerVE = prefabPool.Get();

            // Init the marker
            markerVE.name = spaceCraft.name;
            markerVE.Init(spaceCraft);

            // Map that craft to this ve
            markers[spaceCraft] = markerVE;

            return markerVE;
        }

        public void MarkerRemoved(SpaceCraft spaceCraft)
        {
            if (markers == null)
                return;

            // The release happens before the removal so the marker is still reachable when it goes
            // back to the pool.
            if (markers.ContainsKey(spaceCraft))
                prefabPool?.Release(markers[spaceCraft]);

            if (!markers.Remove(spaceCraft))
                Debug.LogError("HasMarkers = True, But could not find a marker to dispose of for " + spaceCraft.gameObject.name);
        }

        public void PoolGetMarker(AimAssistMarkerVE ve)
        {
            if (ve == null)
                return;

            // The Contains check stops a marker reused from the pool from being listed twice.
            if (!src.Contains(ve))
                src.Add(ve);

            ve.SetEnabled(true);
        }

        public void PoolReleaseMarker(AimAssistMarkerVE ve)
        {
            if (ve == null)
                return;

            if (src.Contains(ve))
                src.Remove(ve);

            ve.SetEnabled(false);
        }

        /// <summary>
        /// New markers are parented to the container once; Get and Release only toggle them and
        /// never reparent.
        /// </summary>
        public AimAssistMarkerVE PoolCreateMarker()
        {
            AimAssistMarkerVE ve = new AimAssistMarkerVE();

            _container.Add(ve);

            return ve;
        }
    }
}
