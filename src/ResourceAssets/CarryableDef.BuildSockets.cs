using System;

namespace ResourceAssets
{
    public partial class CarryableDef
    {
        public BuildSocketNotes buildSockets = new BuildSocketNotes();
    }

    /// <summary>
    /// Notes on the build sockets a carryable fits.
    /// </summary>
    [Serializable]
    public class BuildSocketNotes
    {
        public string notes;
    }
}
