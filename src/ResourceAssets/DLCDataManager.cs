using System.Collections.Generic;

namespace ResourceAssets
{
    /// <summary>
    /// The downloadable content the platform reports as owned; empty until ownership is reported,
    /// so nothing counts as owned by default.
    /// </summary>
    public class DLCDataManager
    {
        private static DLCDataManager _instance;

        public static DLCDataManager Instance => _instance ??= new DLCDataManager();

        public UnlockValues DLCUnlockValues = new UnlockValues();

        /// <summary>
        /// Records the DLC item as owned, once.
        /// </summary>
        public void SetOwned(string itemId)
        {
            if (!DLCUnlockValues.Data.ownedDLCItem.Exists(item => item.ItemID == itemId))
            {
                DLCUnlockValues.Data.ownedDLCItem.Add(new DLCItem { ItemID = itemId });
            }
        }

        /// <summary>
        /// The ownership data as last reported.
        /// </summary>
        public class UnlockValues
        {
            public OwnedData Data = new OwnedData();
        }

        public class OwnedData
        {
            public List<DLCItem> ownedDLCItem = new List<DLCItem>();
        }

        /// <summary>
        /// One owned DLC item, by its id in the platform's form.
        /// </summary>
        public class DLCItem
        {
            public string ItemID;
        }
    }
}
