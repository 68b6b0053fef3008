namespace Gameplay.Hub
{
    public partial class HubQuestManager
    {
        /// <summary>
        /// The local player's progress as saved in the data in use.
        /// </summary>
        public PlayerProgress PlayerProgress => _playerProgress ??= PlayerProgress.Load(DataManager.instance.CurrentDataBuffer);

        private PlayerProgress _playerProgress;
    }
}
