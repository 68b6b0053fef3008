/// <summary>
/// How a target stands towards the one locking on to it.
/// </summary>
public enum RelationType
{
    Neutral = 0,
    Friendly,
    Hostile,
}
