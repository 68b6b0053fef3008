/// <summary>
/// An asset the player may have unlocked.
/// </summary>
public interface IGuidAssetBehaviour
{
    bool IsUnlocked { get; }
}
