using ResourceAssets;

namespace UI.PersonalLoadout
{
  /// <summary>
  /// A presentable item with unlock rules: the loadout screen locks, hides or explains it by them.
  /// </summary>
  public interface ILockableDataContainer : IPresentableResourceAsset
  {
    LockableData Lockable { get; }

    LockableData LockableData => Lockable;

    bool IsUnlockedForPlayer => !IsLocked;

    /// <summary>
    /// The item itself, as the category lists read it.
    /// </summary>
    ILockableDataContainer Data => this;
  }
}
