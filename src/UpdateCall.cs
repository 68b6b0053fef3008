/// <summary>
/// Names the three Unity update callbacks; Update is 0, the default.
/// </summary>
public enum UpdateCall
{
    Update,
    FixedUpdate,
    LateUpdate
}
