using System.Collections.Generic;
using ResourceAssets;

public abstract partial class UserData
{
    /// <summary>
    /// The captains the user has unlocked.
    /// </summary>
    public static readonly List<UnlockItemDef> UnlockedCaptains = new List<UnlockItemDef>();

    public static void UnlockCaptain(UnlockItemDef captain)
    {
        if (captain != null && !UnlockedCaptains.Contains(captain))
        {
            UnlockedCaptains.Add(captain);
        }
    }
}

public partial class UserAccountService
{
    /// <summary>
    /// The user's store currencies by reference.
    /// </summary>
    public readonly Dictionary<string, long> Currencies = new Dictionary<string, long>();

    /// <summary>
    /// Set when the inventory changed and must be read again.
    /// </summary>
    public bool InventoryCacheDirty;

    public void SetCurrency(StoreCurrency currency, ValueOperation operation)
    {
        Currencies.TryGetValue(currency.CurrencyReference, out long held);
        switch (operation)
        {
            case ValueOperation.Add:
                held += currency.Amount;
                break;
            case ValueOperation.Subtract:
                held -= currency.Amount;
                break;
            default:
                held = currency.Amount;
                break;
        }

        Currencies[currency.CurrencyReference] = held;
    }

    public void DirtyInventoryCache()
    {
        InventoryCacheDirty = true;
    }
}
