/*
 * Keeps one UI Toolkit marker for each spacecraft that SpaceManager reports and, while the local
 * player controls a weapon whose scope shows aim assist, fades and places those markers at the
 * points predicted for their crafts, plus one pull indicator. Start builds the craft-to-marker map
 * and the pool, adds the indicator, marks crafts that already exist and subscribes to the weapon
 * control toggle. OnEnable and OnDisable hook and unhook the craft created and removed events.
 * Toggling weapon control goes through SetActiveScope and ScopeChanged, which decide uiActive.
 * Each LateUpdate then calls SetOpacity, which refreshes locks through UpdateReticles and hands
 * the shown markers to PositionMarkers.
 */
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
    /// A marker tied to one spacecraft; its WorldPos follows the craft and AimAssistReticlePosition
    /// holds the point predicted for it.
    /// </summary>
    public class AimAssistMarkerVE : BaseMarkerVE
    {
        /// <summary>
        /// Set by UpdateReticles from the scope's target map; SetOpacity fades the marker by how
        /// far this point lies from WorldPos.
        /// </summary>
        public Vector3 AimAssistReticlePosition;
        public Vector3 CurrentReticleVelocity;

        public SpaceCraft SpaceCraft;

        /// <summary>
        /// Reads the craft's transform, so Init must have bound a craft before this is read.
        /// </summary>
        public override Vector3 WorldPos => SpaceCraft.transform.position;

        /// <summary>
        /// UpdateReticles calls this again on the shared target indicator each frame to move it
        /// onto whichever craft is pulled.
        /// </summary>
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

    public class AimAssistMarkerViewer : MarkerPositioner
    {
        public VisualTreeAsset Prefab;

        /// <summary>
        /// Highest opacity any marker gets; UpdateReticles also gives the target indicator exactly
        /// this value.
        /// </summary>
        [Header("Fading")] public float OpacityCap = 0.75f;
        public float MinOpacityDistance = 2.5f;
        public float MaxOpacityDistance = 3.5f;
        /// <summary>
        /// Made in Start or OnEnable, whichever runs first; PoolCreateMarker adds each new element
        /// to _container.
        /// </summary>
        public ObjectPool<AimAssistMarkerVE> prefabPool;

        /// <summary>
        /// At most one marker per craft; CreateMarker returns the existing entry for a craft it has
        /// already marked.
        /// </summary>
        public Dictionary<SpaceCraft, AimAssistMarkerVE> markers;
        /// <summary>
        /// A single element shared by all crafts and kept out of the markers map, so the fading
        /// loop in SetOpacity never touches it.
        /// </summary>
        public AimAssistMarkerVE aimAssistTargetIndicator;

        public WeaponScope activeScope;
        /// <summary>
        /// Only ScopeChanged sets this to true; OnDisable and Start reset it to false.
        /// </summary>
        public bool uiActive;

        /// <summary>
        /// The local player's weapon control toggle, heard from Start until the viewer is destroyed.
        /// </summary>
        public System.IDisposable weaponControlToggle;

        /// <summary>
        /// The coroutine ends at once, so all of its work happens in the first step.
        /// </summary>
        public IEnumerator Start()
        {
            // The ??= keeps a map and pool that OnEnable may already have made.
            markers ??= new Dictionary<SpaceCraft, AimAssistMarkerVE>();
            prefabPool ??= new ObjectPool<AimAssistMarkerVE>(PoolCreateMarker, PoolGetMarker, PoolReleaseMarker);

            activeScope = null;
            uiActive = false;

            // Falls back to the UIDocument root and the main camera when none were assigned;
            // SetOpacity does nothing while either is missing.
            var doc = GetComponent<UIDocument>();
            if (container == null && doc != null)
                container = doc.rootVisualElement;
            if (mainCamera == null)
                mainCamera = Camera.main;

            // Built here rather than taken from the pool, so it is never released with the craft
            // markers.
            aimAssistTargetIndicator = new AimAssistMarkerVE { name = "AimAssistTarget" };
            container?.Add(aimAssistTargetIndicator);

            // Covers crafts created before the created event was hooked; crafts already mapped are
            // returned unchanged by CreateMarker.
            foreach (var spaceCraft in SpaceManager.Instance._crafts)
                CreateMarker(spaceCraft);

            // The subscription is held until OnDestroy, so it outlives OnDisable.
            weaponControlToggle = SYSALIN.MessageController.WeaponControlToggle.Subscribe(OnLocalWeaponControlToggled);

            yield break;
        }

        public void OnEnable()
        {
            // OnEnable can run before Start, so the map and pool are created here as well.
            markers ??= new Dictionary<SpaceCraft, AimAssistMarkerVE>();
            prefabPool ??= new ObjectPool<AimAssistMarkerVE>(PoolCreateMarker, PoolGetMarker, PoolReleaseMarker);

            // OnDisable removes these same handlers, so enabling again does not add them twice.
            SpaceManager.Instance.SpaceCraftCreated += CreateMarker;
            SpaceManager.Instance.spaceCraftRemoved += MarkerRemoved;
        }

        public void OnDisable()
        {
            SpaceManager.Instance.SpaceCraftCreated -= CreateMarker;
            SpaceManager.Instance.spaceCraftRemoved -= MarkerRemoved;

            DisableAllTrackedLocks();

            // Releases each current craft's marker to the pool before the map is emptied.
            if (!SpaceManager.Instance._crafts.IsNullOrEmpty())
                foreach (var spaceCraft in SpaceManager.Instance._crafts)
                    MarkerRemoved(spaceCraft);

            // Clears any entries left for crafts that are no longer in the craft list.
            markers?.Clear();

            activeScope = null;
            uiActive = false;
        }

        public void OnDestroy()
        {
            weaponControlToggle?.Dispose();
        }

        public void LateUpdate()
        {
            // A new list every frame; SetOpacity fills it with the markers to place.
            SetOpacity(new List<AimAssistMarkerVE>());
        }

        /// <summary>
        /// Each frame while the aim assist shows: follows the scope's locks, fades each lock from
        /// OpacityCap to nothing as its predicted point leads the craft from MinOpacityDistance to
        /// MaxOpacityDistance, and places the shown locks and the pull marker.
        /// </summary>
        public void SetOpacity(List<AimAssistMarkerVE> markersToPosition)
        {
            if (markers == null || container == null || mainCamera == null)
                return;

            if (uiActive)
                UpdateReticles();

            foreach (var marker in markers.Values)
            {
                // Hidden markers and every marker while the UI is off get zero opacity and are not
                // placed.
                if (!uiActive || !marker.Visible)
                {
                    marker.style.opacity = 0f;
                    continue;
                }

                var lead = Vector3.Distance(marker.WorldPos, marker.AimAssistReticlePosition);
                // With the defaults (cap 0.75, band 2.5 to 3.5) a lead of 3.0 gives InverseLerp
                // 0.5, so opacity 0.375; a lead of 2.5 or less gives 0.75, and 3.5 or more gives
                // 0.
                marker.style.opacity = OpacityCap * (1f - Mathf.InverseLerp(MinOpacityDistance, MaxOpacityDistance, lead));
                markersToPosition.Add(marker);
            }

            // The indicator's opacity was set to OpacityCap in UpdateReticles, so here it is only
            // added for placing.
            if (uiActive && aimAssistTargetIndicator.Visible)
                markersToPosition.Add(aimAssistTargetIndicator);

            PositionMarkers(markersToPosition);
        }


        /// <summary>
        /// Releasing control passes null, which leaves no scope and turns the UI off.
        /// </summary>
        public void OnLocalWeaponControlToggled(CompositeWeaponModule turret, bool used)
        {
            if (used)
                SetActiveScope(turret);
            else
                SetActiveScope(null);
        }

        /// <summary>
        /// Null checks let this run from OnDisable or SetActiveScope before Start has built the map
        /// or the indicator.
        /// </summary>
        public void DisableAllTrackedLocks()
        {
            if (markers != null)
                foreach (var marker in markers.Values)
                {
                    marker.Visible = false;
                    marker.style.opacity = 0f;
                }

            if (aimAssistTargetIndicator != null)
            {
                aimAssistTargetIndicator.Visible = false;
                aimAssistTargetIndicator.style.opacity = 0f;
            }
        }

        /// <summary>
        /// The aim assist shows while a scope that shows it is in control and the settings allow
        /// it (no settings asset: allowed).
        /// </summary>
        public void ScopeChanged()
        {
            var config = SettingsAimAssistConfig.Instance;
            // A missing settings asset counts as allowed; a present one blocks the UI only when
            // its behavior is None.
            uiActive = activeScope != null && activeScope.ShowAimAssist && (config == null || config.AimAssistBehavior != AimAssistBehaviors.None);

            if (!uiActive)
                DisableAllTrackedLocks();
        }

        public void SetActiveScope(CompositeWeaponModule turret)
        {
            // Drops markers waiting in the pool; markers in use stay in the map.
            prefabPool.Clear();

            // A turret without a WeaponScope yields null, which ScopeChanged treats as no scope.
            WeaponScope scope = turret != null ? turret.GetComponent<WeaponScope>() : null;

            // The same scope again, including null after null, changes nothing.
            if (scope == activeScope)
                return;

            DisableAllTrackedLocks();

            activeScope = scope;
            ScopeChanged();

            List<AimAssistMarkerVE> toPosition = new List<AimAssistMarkerVE>();

            if (uiActive)
            {
                // Refreshes locks at once instead of waiting for the next LateUpdate.
                UpdateReticles();

                // ScopeChanged leaves the UI inactive without an active scope, and Start made the
                // target indicator.
                aimAssistTargetIndicator.AimAssistReticlePosition = activeScope.AimAssistTargetPosition;
                toPosition.Add(aimAssistTargetIndicator);
            }
        }

        /// <summary>
        /// Shows a lock on each craft the scope tracks (its assist's targets, else the craft its
        /// search finds ahead) at the point predicted for it, hides the others, and puts the pull
        /// marker on the lock nearest the scope's aim.
        /// </summary>
        public void UpdateReticles()
        {
            if (activeScope == null || markers == null)
                return;

            var targets = activeScope.AimAssistTargets;
            // The assist's Run fills targets only when the scope has no targets of its own.
            if (targets.IsNullOrEmpty())
                activeScope.AimAssist.Run(out targets);

            AimAssistMarkerVE pulled = null;
            // Starting from float.MaxValue lets the first shown lock become the pull candidate.
            float pulledAngle = float.MaxValue;
            foreach (var pair in markers)
            {
                // A marker shows exactly when its craft is a key in the target map.
                pair.Value.Visible = targets.TryGetValue(pair.Key, out Vector3 point);
                if (!pair.Value.Visible)
                    continue;

                pair.Value.AimAssistReticlePosition = point;
                // The angle is measured to the craft's own position, not its predicted point; for
                // locks at 5 and 12 degrees from the scope's forward, the 5 degree one is pulled.
                float angle = Vector3.Angle(activeScope.transform.forward, pair.Key.transform.position - activeScope.transform.position);
                if (angle < pulledAngle)
                {
                    pulledAngle = angle;
                    pulled = pair.Value;
                }
            }

            // With no lock shown, the indicator is hidden and keeps its previous craft.
            if (pulled == null)
            {
                aimAssistTargetIndicator.Visible = false;
                return;
            }

            // Init also sets Visible, so SetOpacity will place the indicator this frame.
            aimAssistTargetIndicator.Init(pulled.SpaceCraft);
            // The indicator sits at the scope's target position, not at the pulled craft's
            // predicted point.
            aimAssistTargetIndicator.AimAssistReticlePosition = activeScope.AimAssistTargetPosition;
            aimAssistTargetIndicator.style.opacity = OpacityCap;
        }

        public AimAssistMarkerVE CreateMarker(SpaceCraft spaceCraft)
        {
            // Before Start has found the container, the craft is left to Start, which marks every known craft
            if (_container == null)
                return null;

            // If we already have a marker for the craft, return that marker
            if (markers.TryGetValue(spaceCraft, out AimAssistMarkerVE found))
                return found;

            // Get runs PoolCreateMarker when the pool is empty and then PoolGetMarker.
            AimAssistMarkerVE markerVE = prefabPool.Get();

            // Init the marker
            markerVE.name = spaceCraft.name;
            // Init makes the marker visible; UpdateReticles later sets visibility from the scope's
            // targets.
            markerVE.Init(spaceCraft);

            // Map that craft to this ve
            markers[spaceCraft] = markerVE;

            return markerVE;
        }

        public void MarkerRemoved(SpaceCraft spaceCraft)
        {
            if (markers == null)
                return;

            // The marker goes back to the pool before its entry is removed from the map.
            if (markers.ContainsKey(spaceCraft))
                prefabPool?.Release(markers[spaceCraft]);

            // Logs when a craft had no marker, for example one passed to CreateMarker before
            // _container was set.
            if (!markers.Remove(spaceCraft))
                Debug.LogError("HasMarkers = True, But could not find a marker to dispose of for " + spaceCraft.gameObject.name);
        }

        public void PoolGetMarker(AimAssistMarkerVE ve)
        {
            if (ve == null)
                return;

            // The Contains check keeps src free of duplicates when an element is taken again.
            if (!src.Contains(ve))
                src.Add(ve);

            // Taken markers become enabled again after PoolReleaseMarker disabled them.
            ve.SetEnabled(true);
        }

        public void PoolReleaseMarker(AimAssistMarkerVE ve)
        {
            if (ve == null)
                return;

            // The mirror of PoolGetMarker: the element leaves src and is disabled but stays in
            // _container.
            if (src.Contains(ve))
                src.Remove(ve);

            ve.SetEnabled(false);
        }

        public AimAssistMarkerVE PoolCreateMarker()
        {
            AimAssistMarkerVE ve = new AimAssistMarkerVE();

            // New elements are added to the tree once and stay there while pooled.
            _container.Add(ve);

            return ve;
        }
    }
}
