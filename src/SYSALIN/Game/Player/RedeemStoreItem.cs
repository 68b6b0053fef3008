using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// Redeems store items by id and tells the listeners which one was redeemed.
    /// </summary>
    public static class RedeemStoreItem
    {
        public static event Action<string> OnItemRedeemed;

        public static void Redeem(string itemId)
        {
            OnItemRedeemed?.Invoke(itemId);
        }
    }
}
