/*
 * Tracks the phase of one behaviour within a mission and raises PhaseChanged when it changes. It
 * also records when the behaviour became Active. For some behaviour types that time decides
 * whether a later timeout sends an analytics nag. SetPhase runs the analytics check before it
 * compares phases, so a repeated phase still reaches HandleAnalytics but raises no event.
 */
using System;

namespace SYSALIN.Game.Missions
{
    public partial class MissionBehaviourState
    {
        public event Action<MissionBehaviourState> PhaseChanged;

        public MissionPhase _phase;
        public readonly int Index;
        public readonly MissionBehaviour Behaviour;

        public MissionPhase Phase => _phase;

        public float _timeSetActive;

        /// <summary>
        /// Only a real change of phase fires PhaseChanged. Setting the current phase again only
        /// runs the analytics check. skipCallback stores the new phase without notifying
        /// subscribers such as MissionManager.
        /// </summary>
        public void SetPhase(MissionPhase value, bool skipCallback = false)
        {
            HandleAnalytics(value);

            if (_phase == value)
                return;

            _phase = value;

            if (!skipCallback)
                PhaseChanged?.Invoke(this);
        }

        public override string ToString() => $"{Behaviour.GetType().Name} - {Phase}";

        /// <summary>
        /// Active stamps _timeSetActive, but only for the five listed behaviour types. Any phase
        /// carrying the Timeout flag sends the nag if more than 60 seconds have passed since that
        /// stamp. For the other four types the phase must also carry Completed. For example, Active
        /// at 100 s and Timeout at 170 s gives 70 &gt; 60, so the nag is sent.
        /// </summary>
        public void HandleAnalytics(MissionPhase value)
        {
            switch (value)
            {
                case MissionPhase.Active:
                    if (Behaviour is CombatAreaPatrol || Behaviour is MissionPause || Behaviour is FlyToPoint || Behaviour is EnemySpawn || Behaviour is ShootTarget)
                        _timeSetActive = UnityEngine.Time.time;
                    break;
                default:
                    if (value.HasFlag(MissionPhase.Timeout))
                    {
                        if (Behaviour is CombatAreaPatrol || Behaviour is MissionPause || Behaviour is FlyToPoint || Behaviour is EnemySpawn || Behaviour is ShootTarget)
                        {
                            if (Behaviour is CombatAreaPatrol || value.HasFlag(MissionPhase.Completed))
                            {
                                if ((UnityEngine.Time.time - _timeSetActive) > 60)
                                {
                                    AnalyticsAPIManager.SendFabricatorNagTrigger("Mission-Timeout");
                                }
                            }
                        }
                    }

                    break;
            }
        }
    }
}
