using System.Collections.Generic;
using SYSALIN.Client.Player.Interactions.Build;

namespace SYSALIN.Client.Player.Interactions
{
    public partial class PlayerState
    {
        /// <summary>
        /// The item views the local player holds.
        /// </summary>
        public static readonly HashSet<ItemView> ItemViews = new HashSet<ItemView>();

        public static void RegisterItemView(ItemView itemView)
        {
            if (itemView != null)
            {
                ItemViews.Add(itemView);
            }
        }

        /// <summary>
        /// The player no longer holds the item, as when a build box they placed starts building.
        /// </summary>
        public static void DeregisterItemView(ItemView itemView)
        {
            if (itemView != null)
            {
                ItemViews.Remove(itemView);
            }
        }
    }
}
