using UI.PersonalLoadout;

public partial interface IUnlockableDataContainer
{
    /// <summary>
    /// What the loadout screen keeps about the container.
    /// </summary>
    UnlockableContainerData Data => UnlockableContainerData.For(this);

    LockableData Lockable => Data.Lockable;

    GUIDUnion DefaultContainer => Data.DefaultContainer;
}
