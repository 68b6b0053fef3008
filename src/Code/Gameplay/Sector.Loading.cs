using System;

namespace Code.Gameplay
{
    /// <summary>
    /// The sector's count of loading tasks still running: each StartLoadingAssets adds tasks,
    /// each TryStopLoading finishes one, and the sector is loaded when none are left.
    /// </summary>
    public partial class Sector
    {
        [NonSerialized] public int pendingLoadingTasks;

        public event Action<Sector> LoadingFinished;

        public bool IsLoading => pendingLoadingTasks > 0;

        public void StartLoadingAssets(int tasks)
        {
            pendingLoadingTasks += tasks;
        }

        /// <summary>
        /// Finishes one loading task; when it was the last, raises LoadingFinished. Does nothing
        /// when no task is running.
        /// </summary>
        public bool TryStopLoading()
        {
            if (pendingLoadingTasks <= 0)
            {
                return false;
            }

            pendingLoadingTasks--;
            if (pendingLoadingTasks == 0)
            {
                LoadingFinished?.Invoke(this);
            }
            return true;
        }
    }
}
