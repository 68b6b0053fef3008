using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions;
using SYSALIN.Ship.Scanning;
using UnityEngine;
using UnityEngine.UIElements;
using Player = SYSALIN.Game.Player.Player;

namespace UI.ObjectMarker
{
    public partial class ObjectMarkerViewer
    {
        /// <summary>
        /// The document the markers are drawn in (its root is the container), and the layout
        /// each marker element is built from.
        /// </summary>
        public UIDocument Doc;
        public VisualTreeAsset MarkerPrefab;

        public readonly Dictionary<ObjectMarkerData, MarkerVE> _markerElements = new Dictionary<ObjectMarkerData, MarkerVE>();

        /// <summary>
        /// Makes an element for each marker the repository holds or gets from now on, and drops
        /// it when the repository removes the marker.
        /// </summary>
        public void Start()
        {
            if (Doc == null)
                Doc = GetComponent<UIDocument>();
            if (container == null && Doc != null)
                container = Doc.rootVisualElement;
            if (mainCamera == null)
                mainCamera = Camera.main;

            var repository = ObjectMarkerRepository.Instance;
            if (repository == null)
                return;

            repository.OnMarkerAdded += AddMarkerElement;
            repository.OnMarkerRemoved += RemoveMarkerElement;
            foreach (var marker in repository.GetMarkers())
                AddMarkerElement(marker);
        }

        public void OnDestroy()
        {
            var repository = ObjectMarkerRepository.Instance;
            if (repository == null)
                return;

            repository.OnMarkerAdded -= AddMarkerElement;
            repository.OnMarkerRemoved -= RemoveMarkerElement;
        }

        public void AddMarkerElement(ObjectMarkerData data)
        {
            if (data == null || container == null || _markerElements.ContainsKey(data))
                return;

            var ve = new MarkerVE { Data = data, data = data, Target = data.FollowTarget };
            if (MarkerPrefab != null)
                MarkerPrefab.CloneTree(ve);
            ve.style.position = Position.Absolute;

            _markerElements.Add(data, ve);
            src.Add(ve);
            var parent = markerVisibilities.TryGetValue(data.MarkerType, out var visibility) ? GetSortingContainer(visibility.SortOrder) : container;
            parent.Add(ve);
        }

        public void RemoveMarkerElement(ObjectMarkerData data)
        {
            if (data == null || !_markerElements.TryGetValue(data, out var ve))
                return;

            _markerElements.Remove(data);
            src.Remove(ve);
            ve.RemoveFromHierarchy();
            ve.OnRemovedFromContainer?.Invoke();
        }

        /// <summary>
        /// One layer of the container a sort order draws in; later orders draw on top.
        /// </summary>
        public VisualElement GetSortingContainer(EMarkerSortOrder order)
        {
            if (!sortingContainers.TryGetValue(order, out var layer))
            {
                layer = new VisualElement { name = "markers-" + order, pickingMode = PickingMode.Ignore };
                layer.style.position = Position.Absolute;
                sortingContainers.Add(order, layer);
                container.Add(layer);
            }

            return layer;
        }

        /// <summary>
        /// Each frame: follows each marker's target, shows it as its type's visibility allows for
        /// the local player's mode, the distance and the settings, then places the shown ones.
        /// </summary>
        public void LateUpdate()
        {
            if (container == null || mainCamera == null)
                return;

            var mode = Player.LocalPlayer != null ? Player.LocalPlayer.Mode : InteractionMode.None;

            foreach (var pair in _markerElements)
            {
                var data = pair.Key;
                var ve = pair.Value;
                if (data.FollowTarget != null)
                    ve.worldPos = data.FollowTarget.position;

                var visible = !data.MarkerHidden && data.IsVisible != Tri.No;
                if (visible && markerVisibilities.TryGetValue(data.MarkerType, out var visibility))
                {
                    visibility.UpdateActiveConfig(mode);
                    var scanner = data.FollowTarget != null ? data.FollowTarget.GetComponent<ScanComponent>() : null;
                    visible = visibility.VisibleBasedOnMode(mode)
                              && visibility.VisibleBasedOnDistance(Vector3.Distance(mainCamera.transform.position, ve.worldPos))
                              && visibility.VisibleBasedOnSettings(false)
                              && (scanner == null || visibility.VisibleBasedOnPlatform(data, scanner));
                }

                if (ve._markerContainer != null)
                    ve.SetVisibility(visible);
                else
                    ve.IsVisible = visible;
            }

            PositionMarkers(src);
        }
    }
}
