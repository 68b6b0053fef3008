using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Gameplay.Quests;
using SYSALIN.Game.Missions;
using SYSALIN.Game.Scenarios;
using SYSALIN.GameLoopStateMachine;
using UnityEngine;

namespace UI.AstralMap
{
    /// <summary>
    /// The local game loop's state changes, as the astral map listens for them.
    /// </summary>
    public class StateMachineService
    {
        public event Action<IState, IState> ScopedStateChanged
        {
            add => GameLoopStateMachineController.OnLocalGameStateChanged += value;
            remove => GameLoopStateMachineController.OnLocalGameStateChanged -= value;
        }
    }

    /// <summary>
    /// The run's progress through its quest sections: the section the players are in, the first
    /// and the last, and each move on to the next one.
    /// </summary>
    public class QuestProgressService
    {
        public static QuestProgressService Get => ServiceLocator.Instance.Get<QuestProgressService>();

        private readonly Dictionary<Action<GameSessionSection, GameSessionSection>, Action<GameSessionSection, GameSessionSection, GameSessionSection>> _handlers =
            new Dictionary<Action<GameSessionSection, GameSessionSection>, Action<GameSessionSection, GameSessionSection, GameSessionSection>>();

        /// <summary>
        /// The section slots the progression panel shows, set by Initialize.
        /// </summary>
        public List<QuestProgressionPanel.DisplayVisual> Slots = new List<QuestProgressionPanel.DisplayVisual>();

        /// <summary>
        /// The sections the players have been in, oldest first.
        /// </summary>
        public List<GameSessionSection> History = new List<GameSessionSection>();

        /// <summary>
        /// Raised with the current and the next section when the players move on to the next
        /// section of the running session.
        /// </summary>
        public event Action<GameSessionSection, GameSessionSection> SectionChanged
        {
            add
            {
                Action<GameSessionSection, GameSessionSection, GameSessionSection> handler = (previous, current, next) =>
                {
                    if (current != null && !History.Contains(current))
                        History.Add(current);
                    value(current, next);
                };
                _handlers[value] = handler;
                if (GameSession.Instance != null)
                    GameSession.Instance.onCurrentSectionSwitch += handler;
            }
            remove
            {
                if (_handlers.TryGetValue(value, out var handler) && GameSession.Instance != null)
                    GameSession.Instance.onCurrentSectionSwitch -= handler;
                _handlers.Remove(value);
            }
        }

        public GameSessionSection Current => GameSession.Instance?.currentSection;

        public GameSessionSection First => CurrentQuestBank.Sections.FirstOrDefault();

        public GameSessionSection Last => CurrentQuestBank.Sections.LastOrDefault();

        public void Initialize(List<QuestProgressionPanel.DisplayVisual> slots)
        {
            Slots = slots;
        }

        public void ClearHistory()
        {
            History.Clear();
        }
    }

    /// <summary>
    /// The run's sectors as the astral map reads them: the ship entering a sector, the void drive's
    /// destination being set, and the route's start, exit and loop end.
    /// </summary>
    public class AreaService
    {
        /// <summary>
        /// The route of the running session, read for its start and exit.
        /// </summary>
        public class ProgressionMap
        {
            public List<GameSessionSector> Sectors => GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors;

            public GameSessionSector GetStartArea() => Sectors.FirstOrDefault();

            public GameSessionSector GetExitArea() => Sectors.LastOrDefault();
        }

        /// <summary>
        /// The area where an endless run's loop ends: the last sector of the route.
        /// </summary>
        public class LoopEndArea
        {
            public GameSessionSector sector => GameSessionDataManager.ActiveSession.Route.SectorCollection.Sectors.LastOrDefault();
        }

        public readonly ProgressionMap progressionMap = new ProgressionMap();

        public readonly LoopEndArea loopEndArea = new LoopEndArea();

        public event Action<GameSessionSector> SectorSet
        {
            add => SectorController.OnSectorEntered += value;
            remove => SectorController.OnSectorEntered -= value;
        }

        /// <summary>
        /// Raised with the void drive's new destination sector.
        /// </summary>
        public event Action<GameSessionSector> TargetChanged
        {
            add => GameEventDispatcher.AddListener(GlobalEvents.Player_Ship_Destination_Sector_Set, value);
            remove => GameEventDispatcher.RemoveListener(GlobalEvents.Player_Ship_Destination_Sector_Set, value);
        }

        /// <summary>
        /// Points the jump context at the start of the route of a newly loaded system.
        /// </summary>
        public void LoadProjectJumpContext()
        {
            GameSessionDataManager.ActiveSession.Route.DestinationSectorIndex = 0;
        }
    }

    /// <summary>
    /// The running quest's events the astral map rebuilds on.
    /// </summary>
    public class QuestEventService
    {
        /// <summary>
        /// Raised when a sector of the running quest has been played to its end.
        /// </summary>
        public event Action _finished
        {
            add => SectorController.OnSectorExited += Finished(value);
            remove => SectorController.OnSectorExited -= Finished(value);
        }

        private readonly Dictionary<Action, Action<GameSessionSector>> _handlers = new Dictionary<Action, Action<GameSessionSector>>();

        private Action<GameSessionSector> Finished(Action handler)
        {
            if (!_handlers.TryGetValue(handler, out var wrapped))
                _handlers[handler] = wrapped = _ => handler();
            return wrapped;
        }
    }

    /// <summary>
    /// The local player's session state: the terminal they are at.
    /// </summary>
    public class InSessionService
    {
        public static InSessionService ForPlayer() => ServiceLocator.Instance.Get<InSessionService>();

        /// <summary>
        /// Takes the local player out of the terminal they are using, if any.
        /// </summary>
        public void ExitTerminal()
        {
            SYSALIN.Game.Player.Player player = SYSALIN.Game.Player.Player.Local;
            if (player == null || !player.TryGetUcc(out var locomotion))
                return;

            TerminalControls terminal = locomotion.GetAbility<TerminalControls>();
            if (terminal != null && terminal.IsActive)
                terminal.ForceStopAbility(true);
        }
    }

    /// <summary>
    /// The running scenario: the active quest's current objective.
    /// </summary>
    public class ScenarioService
    {
        /// <summary>
        /// The objective of the active quest in its current sector, else its first objective.
        /// </summary>
        public Objective CurrentObjective
        {
            get
            {
                Quest quest = SessionV2._quest;
                if (quest == null)
                    return null;

                List<Objective> objectives = quest.objectivesLibrary.Objectives;
                return objectives.Find(x => x.primarySector != null && x.primarySector == quest.currentSector) ?? objectives.FirstOrDefault();
            }
        }
    }

    /// <summary>
    /// The running session as the astral map reads it.
    /// </summary>
    public static class SessionV2
    {
        public static Quest _quest => GameSession.Instance?.ActiveQuest;
    }

    /// <summary>
    /// Game constants the astral map reads.
    /// </summary>
    public class ConstantsInit
    {
        /// <summary>
        /// A constant's value.
        /// </summary>
        public class Field<T>
        {
            public T _FieldObject;
        }

        public static ConstantsInit Instance { get; } = new ConstantsInit();

        /// <summary>
        /// When set, the map always marks the best path to the next section.
        /// </summary>
        public Field<bool> _alwaysPickBestPath = new Field<bool>();
    }

    /// <summary>
    /// Visual interaction groups: a selected progression card shows as hovered, a deselected one
    /// does not.
    /// </summary>
    public static class VI
    {
        public enum Instructon
        {
            select,
            deselect
        }

        public static void SetGroup(string reason, object context, Instructon instruction)
        {
            if (context is QuestProgressionItem item)
                item._root?.EnableInClassList(QuestProgressionPanel.ITEM_HOVERED, instruction == Instructon.select);
        }
    }
}

/// <summary>
/// The astral map's services, registered when the locator is made.
/// </summary>
public partial class ServiceLocator
{
    public ServiceLocator()
    {
        Register(new UI.AstralMap.StateMachineService());
        Register(new UI.AstralMap.QuestProgressService());
        Register(new UI.AstralMap.AreaService());
        Register(new UI.AstralMap.QuestEventService());
        Register(new UI.AstralMap.InSessionService());
        Register(new UI.AstralMap.ScenarioService());
    }
}
