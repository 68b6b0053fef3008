/// <summary>
/// Something the player unlocks.
/// </summary>
public interface IUnlockable
{
    UnlockableBehaviour UnlockableBehaviour { get; }
}
