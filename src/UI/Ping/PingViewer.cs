/*
 * Shows ping markers as pooled UI elements in the PingViewer document and keeps them in step with
 * PingMarkerManager. Start waits for the local player and its inventory, then builds the pool and
 * the map, subscribes to add and remove events and replays existing pings; LateUpdate does nothing
 * until then. Each frame LateUpdate copies colour and text into every live ping, turns arrows
 * toward targets, and releases expired pings through PingRemoved, the same path the manager's
 * event uses. OnClampChanged moves pings tied to a marker back to the document root.
 */
using UI.ObjectMarker;
using UI.Ping;
using System.Collections;
using System.Collections.Generic;
using Gameplay;
using Opsive.UltimateCharacterController.Traits;
using UI.HUD;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.Pool;
using UnityEngine.UIElements;

namespace UI.Ping
{
    public class PingViewer : MarkerPositioner
    {
        public UIDocument Doc;
        public VisualTreeAsset PingPrefab;
        public Dictionary<PingMarkerData, PingVE> pingMarkers;
        public ObjectPool<PingVE> pingPool;
        public PingMenu Self;
        public PingMenu Target;
        public List<BaseMarkerVE> _baseMarkerList;
        public bool _initialized;

        public IEnumerator Start()
        {
            // wait for local player registration to finish
            while (LocalPlayerRegistry.Find(out _) is false)
                yield return null;

            // wait for local player inventory to finish initializing
            while (LocalPlayerRegistry.Find(out var local) && !local.Inventory)
                yield return null;

            // Finds the document by GameObject name, so the scene must hold an object named
            // PingViewer with a UIDocument.
            Doc = GameObject.Find("PingViewer").GetComponent<UIDocument>();
            // Pings join the object markers the scene's marker viewer places.
            _baseMarkerList ??= FindObjectOfType<ObjectMarkerViewer>()?.src ?? new List<BaseMarkerVE>();

            PingMarkerManager.Instance.Init();
            // The pool preallocates room for 20 elements and keeps at most 100 released ones for
            // reuse.
            pingPool = new ObjectPool<PingVE>(PoolCreatePing, PoolGetPing, PoolReleasePing, defaultCapacity: 20, maxSize: 100);
            pingMarkers = new Dictionary<PingMarkerData, PingVE>();

            // The pool and map exist before the handlers are attached and before existing pings
            // are replayed, because PingAdded uses both.
            _initialized = true;

            PingMarkerManager.AddNewPing += PingAdded;
            PingMarkerManager.RemovedPing += PingRemoved;

            // The root ignores picking so pings never block input, and it is cleared before any
            // ping is added.
            Doc.rootVisualElement.pickingMode = PickingMode.Ignore;
            Doc.rootVisualElement.Clear();

            PrefMenu prefMenu = new PrefMenu(Doc);
            TabBarVE.OnTabBarChanged += prefMenu.UpdateTabBar;

            // Replays pings that were already in the manager before the subscription above.
            foreach (var data in PingMarkerManager.Instance.PingMarkers)
                PingAdded(data);
        }

        public void LateUpdate()
        {
            if (!_initialized)
                return;

            List<PingMarkerData> expired = null;

            foreach (var pair in pingMarkers)
            {
                // A ping expires once Time.time passes its ExpireTime. Expired keys are collected
                // and removed after the loop, because PingRemoved changes pingMarkers, which
                // cannot change during enumeration.
                if (pair.Key.ExpireTime - Time.time < 0)
                {
                    (expired ??= new List<PingMarkerData>()).Add(pair.Key);
                    continue;
                }

                pair.Value.style.color = pair.Key.Color;
                pair.Value.pingText.text = pair.Key.Text;

                // This works out to 180° minus the target's map angle, plus the player's view yaw.
                // Example: a target at map (1, 0) with yaw 0 gives an arrow rotation of 180°.
                if (pair.Key.Target != null)
                {
                    Vector3 position = RuntimeMap.WorldToMap(pair.Key.Target.position);
                    Vector3 rot = LocalPlayerRegistry.Find().Movement.ViewRotation.eulerAngles;

                    float angle = Mathf.Atan2(position.y, position.x) * Mathf.Rad2Deg;
                    Vector3 arrowDirection = Quaternion.AngleAxis(angle, Vector3.back) * Vector3.left;

                    pair.Value.arrow.style.rotate = new StyleRotate(new Rotate(Mathf.Atan2(arrowDirection.y, arrowDirection.x) * Mathf.Rad2Deg + rot.y));
                }
            }

            if (expired != null)
            {
                foreach (var data in expired)
                    PingRemoved(data);
            }
        }

        /// <summary>
        /// Dictionary.Add throws if the same data is already shown, so each ping must be added only
        /// once.
        /// </summary>
        public PingVE CreatePing(PingMarkerData obj)
        {
            PingVE ve = pingPool.Get();
            ve.Data = obj;

            ve.style.position = Position.Absolute;

            pingMarkers.Add(obj, ve);

            return ve;
        }

        /// <summary>
        /// Gives the ping to the first object marker whose target equals the ping's target, then
        /// adds the ping to the document root and brings the root to the front.
        /// </summary>
        public void PingAdded(PingMarkerData obj)
        {
            PingVE ve = CreatePing(obj);

            ve.icon.style.backgroundImage = new StyleBackground(obj.Icon);

            foreach (var marker in _baseMarkerList)
            {
                if (obj.Target == marker.Target)
                {
                    marker.AddMarker(ve);
                    break;
                }
            }

            Doc.rootVisualElement.Add(ve);
            Doc.rootVisualElement.BringToFront();
        }

        /// <summary>
        /// Data that is not shown is ignored, so a ping that expires and is then removed by the
        /// manager's event is released only once. The parent's marker-state classes are dropped and
        /// the element is hidden before it goes back to the pool.
        /// </summary>
        public void PingRemoved(PingMarkerData obj)
        {
            if (!pingMarkers.ContainsKey(obj))
                return;

            PingVE ve = pingMarkers[obj];
            pingMarkers.Remove(obj);

            ve.parent?.RemoveFromClassList("object-marker__icon-active");
            ve.parent?.RemoveFromClassList("object-marker__icon-locked");
            ve.parent?.RemoveFromClassList("object-marker__icon-completed");

            ve.style.opacity = 0.0f;
            ve.style.visibility = UnityEngine.UIElements.Visibility.Hidden;

            pingPool.Release(ve);
        }

        /// <summary>
        /// Clears the inline opacity and visibility that PingRemoved set, so stylesheet values
        /// apply again.
        /// </summary>
        public void PoolGetPing(PingVE ve)
        {
            ve.style.display = DisplayStyle.Flex;
            ve.style.opacity = StyleKeyword.Null;
            ve.style.visibility = StyleKeyword.Null;
        }

        public void PoolReleasePing(PingVE ve)
        {
            // Removes the first element named PingContainer found in the parent's subtree, then
            // hides the element with display None.
            ve.parent?.Q<VisualElement>("PingContainer")?.RemoveFromHierarchy();
            ve.style.display = DisplayStyle.None;
        }

        /// <summary>
        /// Each new element gets a clone of PingPrefab and ignores picking; the PortraitScope
        /// assignment runs once per created element, not each time one is reused.
        /// </summary>
        public PingVE PoolCreatePing()
        {
            PingVE ve = new PingVE();
            PingPrefab.CloneTree(ve);
            PortraitScope.Usage.Value = Portraits.Pings;

            ve.pickingMode = PickingMode.Ignore;
            return ve;
        }

        #region Markers

        /// <summary>
        /// For each ping with the marker's target, detaches the ping and the first PingContainer
        /// under its old parent, drops it from the marker's lists, sets its text and distance
        /// unless the marker hides them, and adds it to the root. A ping that has no parent ends
        /// the whole method at once.
        /// </summary>
        public override void OnClampChanged(BaseMarkerVE marker, bool clamp)
        {
            // remove ping from previous marker
            foreach (var pair in pingMarkers)
            {
                if (pair.Key.Target != marker.Target)
                    continue;

                PingVE ve = pair.Value;

                if (ve.parent == null)
                    return;

                VisualElement previousParent = ve.parent;
                ve.RemoveFromHierarchy();
                previousParent.Q<VisualElement>("PingContainer")?.RemoveFromHierarchy();

                marker.InactiveMarkers.Remove(ve);
                marker.ActiveMarkers.Remove(ve);

                foreach (var expirePing in pingMarkers)
                {
                    if (expirePing.Key.Target == marker.Target)
                    {
                        ve.Q<Label>("PingText").text = marker.HideMarkers ? "" : expirePing.Key.Text;
                        // Distance shows as, for example, "[12m]" when CurrentDistance is 12.
                        ve.Q<Label>("DistanceText").text = marker.HideDistanceMarkers ? "" : $"[{marker.CurrentDistance}m]";
                        break;
                    }
                }

                Doc.rootVisualElement.Add(ve);
                Doc.rootVisualElement.BringToFront();
            }

            // set ping to new marker
            var pingData = new PingMarkerData();
            var hasData = false;

            foreach (var data in PingMarkerManager.Instance.PingMarkers)
            {
                if (data.Target != marker.Target)
                    continue;

                pingData = data;
                hasData = true;
                break;
            }

            PingVE currentVE = null;

            // Chooses the first shown ping with a null target, but only when manager data with a
            // non-null target was found for this marker; if none is found, nothing more happens.
            foreach (var pair in pingMarkers)
            {
                if (pair.Key.Target == null && pingData.Target != null)
                {
                    currentVE = pair.Value;
                    break;
                }
            }

            if (currentVE == null)
                return;

            // The marker's localized string wins over a PingLocalization found under the target.
            // The ping's own text is copied only when neither exists and data was found.
            LocalizedString localizedString = marker.LocalizedEvent?.StringReference ?? pingData.Target?.GetComponentInChildren<PingLocalization>()?.LocStringEvent?.StringReference;

            if (localizedString == null && hasData)
            {
                currentVE.pingText.text = pingData.Text;
            }

            // The text label is hidden whether or not it was just set.
            currentVE.pingText.style.display = DisplayStyle.None;

            if (currentVE.parent == null)
                return;

            VisualElement currentParent = currentVE.parent;
            currentVE.RemoveFromHierarchy();

            currentParent.Q<VisualElement>("PingContainer")?.RemoveFromHierarchy();

            // ClearClassList strips every class from the distance label before its text is
            // written.
            currentVE.Q<Label>("DistanceText").ClearClassList();
            currentVE.Q<Label>("DistanceText").text = marker.HideDistanceMarkers ? "" : $"[{marker.CurrentDistance}m]";

            Doc.rootVisualElement.Add(currentVE);
            Doc.rootVisualElement.BringToFront();
        }

        #endregion
    }
}
