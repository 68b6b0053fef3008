namespace Gameplay.NPC.AI
{
    /// <summary>
    /// Which kind of signal a behaviour is handed, so HandleSignal can switch on it.
    /// </summary>
    public enum ESignalID
    {
        None,
        TargetDetected,
        TargetNear,
        OnAttack
    }
}
