using System;
using System.Collections.Generic;

namespace SYSALIN.Client
{
    /// <summary>
    /// A saved game: its GUID and the room it resumes at. Saves are kept by GUID for this run.
    /// </summary>
    public class SaveState
    {
        public static readonly Dictionary<string, SaveState> Saves = new Dictionary<string, SaveState>();

        public string Guid;
        public int RoomIndex;

        public SaveState(string guid)
        {
            Guid = guid;
        }

        /// <summary>
        /// The save stored under this GUID; null when there is none.
        /// </summary>
        public static SaveState GetSave(string guid)
        {
            if (string.IsNullOrEmpty(guid)) return null;
            return Saves.TryGetValue(guid, out var save) ? save : null;
        }

        public static void Store(SaveState save)
        {
            if (save == null) throw new ArgumentNullException(nameof(save));
            Saves[save.Guid] = save;
        }
    }
}
