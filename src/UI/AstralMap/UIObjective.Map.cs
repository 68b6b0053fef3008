using System;
using System.Collections.Generic;
using UnityEngine;

namespace UI.AstralMap
{
    /// <summary>
    /// The objective's place on the astral map: its kind, the state it is drawn in, its position
    /// (radius, angle) and title, the edges to neighbouring sectors and the lines drawn along them.
    /// </summary>
    public partial class UIObjective
    {
        /// <summary>
        /// Kind of map object: the sector the run starts in, a mission sector, or the exit.
        /// </summary>
        public enum ObjType
        {
            Mission,
            Starting,
            Exit
        }

        /// <summary>
        /// Draw layer of the objective's visual on the table.
        /// </summary>
        public enum RenderOrders
        {
            Bottom,
            Mid,
            Top
        }

        /// <summary>
        /// Hologram tints by state. A state's minimum tint is keyed by the state itself and its
        /// maximum tint by the state that follows it in MapObjectState.
        /// </summary>
        public static readonly Dictionary<MapObjectState, Color> _objectiveStatesColor = new Dictionary<MapObjectState, Color>
        {
            { MapObjectState.Active, new Color(0.3f, 0.8f, 1f, 1f) },
            { MapObjectState.Completed, new Color(0.2f, 0.6f, 0.3f, 1f) },
            { MapObjectState.Inactive, new Color(0.4f, 1f, 0.5f, 1f) },
            { MapObjectState.Hidden, new Color(0f, 0f, 0f, 0f) },
            { MapObjectState.Discarded, new Color(0.5f, 0.5f, 0.5f, 1f) },
            { MapObjectState.Target, new Color(1f, 0.8f, 0.2f, 1f) },
            { MapObjectState.None, new Color(0.3f, 0.3f, 0.3f, 1f) },
            { MapObjectState.Default, new Color(0.3f, 0.8f, 1f, 1f) },
            { MapObjectState.Seen, new Color(0.6f, 0.9f, 1f, 1f) },
            { MapObjectState.Selected, new Color(1f, 0.6f, 0.1f, 1f) },
            { MapObjectState.Selected + 1, new Color(1f, 0.9f, 0.4f, 1f) },
        };

        /// <summary>
        /// Number of edges every map object has to its neighbours.
        /// </summary>
        public const int EDGE_COUNT = 8;

        public ObjType ObjectiveType;
        public MapObjectState _objState = MapObjectState.None;
        public string name;
        public string title;
        public int id;

        /// <summary>
        /// Map position as (radius, angle).
        /// </summary>
        public Vector2 position;

        /// <summary>
        /// The anchor of the objective's marker in the map scene, if it has one.
        /// </summary>
        public Transform transform;

        public bool Scanned;
        public int PrimeVote;
        public int CoreRelatedIndex;

        public ObjectiveEdge[] edges = new ObjectiveEdge[EDGE_COUNT];

        /// <summary>
        /// Scores of the candidate positions, keyed by progression index.
        /// </summary>
        public SortedList<int, float> posCandidatesScored = new SortedList<int, float>();

        /// <summary>
        /// For a progression index, the edge that leads there.
        /// </summary>
        public Dictionary<int, int> posCandidateHistory = new Dictionary<int, int>();

        public Connection _outPath;
        public Connection _inPath;
        public RenderOrders RenderOrder = RenderOrders.Mid;

        public event Action<UIObjective, bool> HoverChanged;

        public MapObjectState State
        {
            get => _objState;
            set => _objState = value;
        }

        public void SetState(MapObjectState state)
        {
            State = state;
        }

        public void SetRenderOrder(RenderOrders order)
        {
            RenderOrder = order;
            if (tableVisual != null)
            {
                if (order == RenderOrders.Bottom)
                    tableVisual.SendToBack();
                else if (order == RenderOrders.Top)
                    tableVisual.BringToFront();
            }
        }

        public bool CompareSector(GameSessionSector sector) => Sector == sector;

        /// <summary>
        /// The pointer entered or left the objective on the map.
        /// </summary>
        public void Hover(bool hovered)
        {
            HoverChanged?.Invoke(this, hovered);
        }

        /// <summary>
        /// Makes the state variables and empty edges the map reads, and places the objective at
        /// its position.
        /// </summary>
        public void Init()
        {
            RadialPos ??= new EventVariable<Vector2>(position);
            RadialPos.Value = position;
            SectorState ??= new EventVariable<MapObjectState>(_objState);
            ObjectiveState ??= new EventVariable<SYSALIN.Game.Scenarios.ObjectiveState>();

            for (int i = 0; i < edges.Length; i++)
                edges[i] ??= new ObjectiveEdge();
        }
    }
}

namespace UI.AstralMap
{
    public partial class UIObjective
    {
        /// <summary>
        /// The faction holding the sector's station; null when none does.
        /// </summary>
        public SYSALIN.Space.Faction Faction;
    }
}
