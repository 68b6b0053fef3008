using SYSALIN.Game;
using SYSALIN.Game.Player;
using SYSALIN.Game.Scenarios;
using SYSALIN.Ship.Hull;
using Client.Player;
using Gameplay.Ship.VoidJump;
using System;
using System.Collections.Generic;
using UI.Core;
using UI.Vector;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.AstralMap
{
    public class AstralTableUI : MonoBehaviour
    {
        /// <summary>
        /// Name of the element in the map layout that the table content is placed under; it has to
        /// match the name used in the UXML asset.
        /// </summary>
        public const string TABLE_ANCHOR = "astral-table-anchor";

        /// <summary>
        /// These strings are USS class names, so renaming one here also requires renaming it in the
        /// stylesheets or the styling is lost.
        /// </summary>
        public const string HOVERED_STATE = "astral-table-marker-hovered";
        public const string COMPLETED_MARKER = "astral-objective-marker__completed";
        public const string FAILED_MARKER = "astral-objective-marker__failed";
        public const string ASTRAL_OBJECTIVE = "astral-map-objective";
        public const string TABLE_MARKER = "astral-table-marker";
        /// <summary>
        /// The same class name is declared in ObjectiveDisplay and QuestProgressionItem; all three
        /// copies must stay equal for difficulty markers to share a style.
        /// </summary>
        public const string OBJECTIVE_DIFFICULTY = "quest-item-difficulty";

        public const string SECTOR_UNAVAILABLE = "astral-map-sector-unavailable";

        public Transform RotationAnchor;
        public List<Transform> SliceEdgeAnchors;
        public UIDocument Doc;
        public PanelSettings PanelSettings;
        public VisualTreeAsset TreeAsset;
        public PanelSettings panelSettingsInstance;
        public VisualElement _container;
        public List<UIObjective> _objs;
        public List<VisualElement> _difficultyMarkers;
        public VisualElement _currentPositionMarker;
        public VisualElement _mapRadial;
        public VisualElement _lineContainer;
        public VisualElement _markerContainer;
        public VisualElement _exitMarker;
        public CircleVE _targetMarker;
        /// <summary>
        /// Scale factor from world meters to panel pixels, used when placing markers on the map.
        /// </summary>
        public float _meterToPx;

        public bool _isEndless;
        /// <summary>
        /// Keyed by objective, so each objective has at most one visual on the table.
        /// </summary>
        public Dictionary<UIObjective, StateVE> _visuals;
        public AstralTableLineController _lineController;
        public IVisualElementScheduledItem _rotateAnim;
        public VisualElement rootElement;

        /// <summary>
        /// Raised when the pointer enters (true) or leaves (false) an objective's marker.
        /// </summary>
        public event Action<UIObjective, bool> OnHoverChange;

        /// <summary>
        /// Makes the map object of a sector and keeps it on the table; its hover is passed on
        /// through OnHoverChange.
        /// </summary>
        public UIObjective Init(bool isMainObjective, GameSessionSector sector)
        {
            var objective = new UIObjective
            {
                Sector = sector,
                IsMainObjective = isMainObjective,
            };
            objective.HoverChanged += (obj, hovered) => OnHoverChange?.Invoke(obj, hovered);

            _objs ??= new List<UIObjective>();
            _objs.Add(objective);
            return objective;
        }

        /// <summary>
        /// Marks the connections along the visited sectors, given by id in visiting order, as
        /// taken.
        /// </summary>
        public void UpdateConnection(List<int> visitedSectorIds)
        {
            if (_lineController == null || _objs == null || visitedSectorIds == null)
                return;

            for (int i = 1; i < visitedSectorIds.Count; i++)
            {
                UIObjective from = _objs.Find(x => x.id == visitedSectorIds[i - 1]);
                UIObjective to = _objs.Find(x => x.id == visitedSectorIds[i]);
                if (from == null || to == null)
                    continue;

                Connection connection = _lineController.FindConnection(from, to);
                if (connection != null)
                    connection.taken = true;
            }
        }

        public Connection FindConnection(UIObjective from, UIObjective to)
        {
            return _lineController?.FindConnection(from, to);
        }

        /// <summary>
        /// Makes the connection the active one and its end the line controller's target.
        /// </summary>
        public void TargetSet(Connection connection)
        {
            if (_lineController == null)
                return;

            _lineController._activeConnection = connection;
            _lineController.TargetSet(connection?.Target);
        }

        public void Clear()
        {
            _lineController?.Clear();
            _objs?.Clear();
            _visuals?.Clear();
        }
    }

    /// <summary>
    /// Link drawn between two sectors on the map, from Origin to Target.
    /// </summary>
    public class Connection : VisualElement, IDisposable
    {
        public const string ASTRAL_CONNECTION = "astral-map-connection";
        public const string CONNECTION_ACTIVE = "astral-map-active-connection";
        public const string CONNECTED_FROM = "connection-from";
        public const string CONNECTED_TO = "connection-to";
        public const string MAIN_OBJECTIVE = "main-objective";
        public const string SIDE_OBJECTIVE = "side-objective";

        /// <summary>
        /// Marks a connection that is part of the route already travelled.
        /// </summary>
        public bool taken;
        public LineVE ve;

        public UIObjective _from;
        public UIObjective _to;
        public bool _isHovered;

        /// <summary>
        /// Threshold the line layout uses to choose between a straight and a bent line.
        /// </summary>
        public float orientationThreshold;
        public float startWidth = 1f;
        public float endWidth = 1f;

        public UIObjective Origin { get => _from; set => _from = value; }
        public UIObjective Target { get => _to; set => _to = value; }
        public UIObjective.MapObjectState State { get; set; }

        public void Show() => style.display = DisplayStyle.Flex;

        public void Hide() => style.display = DisplayStyle.None;

        /// <summary>
        /// Links the two objectives and places the line under the container; the line stays
        /// hidden until Show.
        /// </summary>
        public void UpdateConnection(UIObjective from, UIObjective to, VisualElement container, bool show = true)
        {
            _from = from;
            _to = to;
            if (container != null && parent != container)
                container.Add(this);
            EnableInClassList(MAIN_OBJECTIVE, to != null && to.IsMainObjective);
            EnableInClassList(SIDE_OBJECTIVE, to != null && !to.IsMainObjective);
            if (show)
                Show();
        }

        /// <summary>
        /// Returns the line to its unused state before it goes back to the pool.
        /// </summary>
        public void ResetSpline()
        {
            _from = null;
            _to = null;
            _isHovered = false;
            taken = false;
            Hide();
        }

        /// <summary>
        /// Dispose does nothing, so the line element is not removed from the panel here.
        /// </summary>
        public void Dispose()
        {
        }
    }

}
