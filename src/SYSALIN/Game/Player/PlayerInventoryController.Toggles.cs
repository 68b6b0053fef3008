using System;

namespace SYSALIN.Game.Player
{
    /// <summary>
    /// The local player's inventory controller as the supplies reach it: the one of this machine,
    /// and the alloy and biomass counters it shows to everyone.
    /// </summary>
    public partial class PlayerInventoryController
    {
        private static PlayerInventoryController s_instance;

        public static PlayerInventoryController Instance
        {
            get => s_instance ??= new PlayerInventoryController(null);
            set => s_instance = value;
        }

        /// <summary>
        /// Raised with the alloy amount and the cost shown (0 when only the amount shows).
        /// </summary>
        public event Action<int, int> AlloyToggleShown;

        public event Action BiomassToggleShown;

        public bool ShowAlloyToggleToAll()
        {
            AlloyToggleShown?.Invoke(GameSessionSuppliesManager.Instance != null ? GameSessionSuppliesManager.Instance.AlloyAmount : 0, 0);
            return true;
        }

        public bool ShowAlloyToggle(int alloyAmount, int cost)
        {
            AlloyToggleShown?.Invoke(alloyAmount, cost);
            return true;
        }

        public bool ShowBiomassToggleToAll()
        {
            BiomassToggleShown?.Invoke();
            return true;
        }
    }
}
