namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Moments at which a ship mover's scripted behaviour is resumed.
    /// </summary>
    public enum ScriptBehaviourEvents
    {
        OnExitSolarSystemWorld
    }
}
