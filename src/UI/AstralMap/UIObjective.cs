/*
 * Holds the map-side state of one objective: observable position, sector and objective states,
 * role flags, its session sector and section, and a list of linked objectives. The Objective
 * property resolves the section's main objective by index, and the Context setter turns that
 * objective into a PreviewContextInfo and a context view model. UpdateState derives SectorState
 * from the linked objectives, the flags, and the section's and objective's states.
 */
using Knife.HDRPOutline.Core;
using System.Collections.Generic;
using SYSALIN.Game;
using SYSALIN.Game.Scenarios;
using Client.Player.Interactions;
using Gameplay.Quests;
using UI.Core;
using UnityEngine;
using UnityEngine.UIElements;
using SYSALIN.Client.Player.Interactions;

namespace UI.AstralMap
{
    [System.Serializable]
    public partial class UIObjective
    {
        public enum MapObjectState
        {
            Active,
            Completed,
            Inactive,
            Hidden,
            Discarded,
            Target,
            None,
            Default,
            Seen,
            Selected
        }

        public EventVariable<Vector2> RadialPos;

        public EventVariable<MapObjectState> SectorState;

        public EventVariable<ObjectiveState> ObjectiveState;

        public bool isStarting;

        public bool isExiting;

        public bool isEndless;

        public bool isBoss;

        public GameSessionSector Sector;
        public GameSessionSection Section;
        public GameSessionSectorDifficulty difficulty;

        public VisualElement tableVisual;

        public VisualElement interactionArea;

        public OutlineObject[] Outlines;

        /// <summary>
        /// Index into Section.Objectives that the Objective property reads.
        /// </summary>
        public int MainObjectiveIndex;

        public bool IsInterdiction;

        public bool IsMainObjective;

        public string SubTitle;

        /// <summary>
        /// Not serialized, but the initializer gives every instance a list.
        /// </summary>
        [System.NonSerialized]
        public List<UIObjective> _targets = new List<UIObjective>();

        // a check to ensure points are only awarded once
        public bool TableCompletionMarked = false;

        public ContextInfoViewModel ContextModel;
        public ContextInfoViewModel DropContext;
        public PreviewContextInfo _context;
        public GameObject _preview;

        public PreviewContextInfo Context
        {
            get => _context;
            set
            {
                // The given value is stored and the view model cleared before any check, so
                // ContextModel is empty even when the context is kept.
                _context = value;
                ContextModel?.Clear();

                // If we already have a valid context and aren't changing for the same key, do nothing
                if (_context?.ObjectiveID == Objective.id)
                    return;

                // Unless the stored context already matched the objective's id, it is disposed and
                // a fresh one is built from the objective; a null value therefore always leads to
                // a rebuild.
                _context?.Dispose();
                _context = null;

                if (Objective is ActionsCircleObjective circleObjective && circleObjective.requiresContainer)
                {
                    // Without a target point the preview uses a far-off point (10000 on each axis)
                    // and an upward normal.
                    Vector3 point = Vector3.one * 10000;
                    Vector3 normal = Vector3.up;

                    if (circleObjective.targetPoint != null)
                    {
                        point = circleObjective.targetPoint.transform.position;
                        // When previewOrigin is zero the expression subtracts the target point
                        // from itself, so the normal is the zero vector.
                        normal = (circleObjective.previewOrigin == Vector3.zero ? circleObjective.targetPoint.transform.position : circleObjective.transform.TransformPoint(circleObjective.previewOrigin)) - circleObjective.targetPoint.transform.position;
                    }

                    // Without a target point, the cell is zero and the lattice is null.
                    _context = new PreviewContextInfo(
                        circleObjective.targetPoint == null ? Vector3Int.zero : circleObjective.targetPoint.CellPosition,
                        circleObjective.targetPoint == null ? null : circleObjective.targetPoint.Lattice,
                        point,
                        normal,
                        SYSALIN.Game.Player.Player.Local.transform.position,
                    scenarioKey: 0,
                    objectiveKey: circleObjective.id
                    );
                }
                else if (Objective is ActionObjective actionObjective)
                {
                    bool useIndicator = actionObjective.useIndicatorRadius && actionObjective.worldIndicator != null;

                    // Every position argument is the same point, so the normal is that point minus
                    // the objective's position: the direction to the indicator when it is used,
                    // otherwise a zero vector.
                    _context = new PreviewContextInfo(
                    Vector3Int.zero,
                    useIndicator ? actionObjective.worldIndicator.transform.position : actionObjective.transform.position,
                    useIndicator ? actionObjective.worldIndicator.transform.position : actionObjective.transform.position,
                    ((useIndicator ? actionObjective.worldIndicator.transform.position : actionObjective.transform.position) - actionObjective.transform.position).normalized,
                    useIndicator ? actionObjective.worldIndicator.transform.position : actionObjective.transform.position
                    );
                }

                // Other objective types leave _context null and ContextModel as cleared above.
                if (_context != null)
                    ContextModel = ContextInfoControl.CreateOrUpdateModelFromContext(_context);
            }
        }

        /// <summary>
        /// Null without a section; an index outside the section's objectives throws.
        /// </summary>
        public Objective Objective => Section != null ? Section.Objectives[MainObjectiveIndex] : null;

        public GameObject Preview
        {
            get => _preview;
            set
            {
                _preview = value;
            }
        }

        public List<UIObjective> GetTargets()
        {
            // Returns the live list, so callers see and can change later updates.
            return _targets;
        }

        public void AddTarget(UIObjective obj)
        {
            _targets.Add(obj);
        }

        public void Clear()
        {
            _targets.Clear();
        }
        
        public void UpdateState()
        {
            // Discarded, starting and exiting objectives keep whatever state they have.
            if(SectorState.Value == MapObjectState.Discarded || isStarting || isExiting)
            {
                return;
            }

            // Any linked objective makes this one Active, whatever its own progress.
            if(_targets?.Count > 0)
            {
                SectorState.Value = MapObjectState.Active;
                return;
            }

            // Main objectives need a non-null Section here; completed or abandoned objectives and
            // complete or exited sections all show as Completed.
            if (IsMainObjective)
                SectorState.Value = Section.Complete || Section.Exited || ObjectiveState.Value == SYSALIN.Game.Scenarios.ObjectiveState.Completed || ObjectiveState.Value == SYSALIN.Game.Scenarios.ObjectiveState.Abandoned ? MapObjectState.Completed : MapObjectState.Active;
            else
                SectorState.Value = MapObjectState.Hidden;
        }

        public bool DoNotShowHologram()
        {
            // True for every objective that is not starting, so only a starting objective that is
            // neither completed nor hidden gets a hologram.
            return (SectorState.Value == MapObjectState.Completed || SectorState.Value == MapObjectState.Hidden || !isStarting);
        }
    }
}
