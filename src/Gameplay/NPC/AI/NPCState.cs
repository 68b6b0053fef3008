namespace Gameplay.NPC.AI
{
    /// <summary>
    /// All the states the NPC's internal behavior tree can be in. 
    /// </summary>
    public enum NPCState
    {
        /// <summary>
        /// Implicit values 0 to 3; Idle is zero and therefore the default state.
        /// </summary>
        Idle,
        Investigating,
        Jumping,
        CombatEngaged,

        /// <summary>
        /// The states the behaviours report while they run.
        /// </summary>
        AOE,
        Aggressive,
        Approach,
        Attack,
        Attacking,
        Await,
        CastingAbility,
        Chase,
        Escort,
        Flee,
        Investigate,
        JumpToSector,
        MaintainRange,
        MineResource,
        Orbiting,
        OrbitingAndRetaliating,
        Patrol,
        Pursuing,
        Reinforce,
        Return,
        Roaming,
        Spawn,
        Stop,
        Traveling
    }
}
