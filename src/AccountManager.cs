using System;
using System.Collections.Generic;
using System.Linq;
using ResourceAssets;

/// <summary>
/// The signed-in account: what its inventory holds.
/// </summary>
public partial class AccountManager
{
    public static AccountManager Instance { get; } = new AccountManager();

    public readonly AccountInventory Inventory = new AccountInventory();
}

/// <summary>
/// The objects an account owns, found by type or by asset id.
/// </summary>
public class AccountInventory
{
    public readonly List<object> Objects = new List<object>();

    public List<T> GetAllObjectsOfType<T>() => Objects.OfType<T>().ToList();

    /// <summary>
    /// Hands the owned T with that asset id to onFound, or calls onMissing when there is none.
    /// </summary>
    public void GetByGuid<T>(GUIDUnion guid, Action<T> onFound, Action onMissing)
    {
        foreach (var item in Objects.OfType<T>())
        {
            if (item is IGUIDable guidable && guidable.AssetGUID == guid)
            {
                onFound?.Invoke(item);
                return;
            }
        }
        onMissing?.Invoke();
    }
}
