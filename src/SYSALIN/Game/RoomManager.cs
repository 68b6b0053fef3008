using System;
using ToolClasses;

namespace SYSALIN.Game
{
    /// <summary>
    /// Keeps which room (node) of the session is loaded, with the state it was restored from; the
    /// save played records it, so that it resumes there.
    /// </summary>
    public class RoomManager : Singleton<RoomManager>
    {
        public event Action<int> OnNodeLoaded;

        public int CurrentNodeIndex { get; private set; } = -1;
        public object RestoreState { get; private set; }

        public void LoadNode(int index, object restoreState = null)
        {
            if (index < 0) throw new ArgumentOutOfRangeException(nameof(index));
            CurrentNodeIndex = index;
            RestoreState = restoreState;
            if (SYSALIN.Client.ClientState.CurrentSave != null)
            {
                SYSALIN.Client.ClientState.CurrentSave.RoomIndex = index;
            }
            OnNodeLoaded?.Invoke(index);
        }
    }
}
