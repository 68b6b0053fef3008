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
    }

    /// <summary>
    /// Link drawn between two sectors on the map, from Origin to Target.
    /// </summary>
    public class Connection : IDisposable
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

        public UIObjective Origin { get; set; }
        public UIObjective Target { get; set; }
        public UIObjective.MapObjectState State { get; set; }

        /// <summary>
        /// Dispose does nothing, so the line element is not removed from the panel here.
        /// </summary>
        public void Dispose()
        {
        }
    }

}
