using SYSALIN.Space;

/// <summary>
/// Who caused some damage: the room player (by actor number) and, when known, the orbit object
/// it came from.
/// </summary>
public class DamageCause
{
    public readonly int SourceActorId;
    public readonly OrbitObject Source;

    public DamageCause(int sourceActorId, OrbitObject source)
    {
        SourceActorId = sourceActorId;
        Source = source;
    }
}
