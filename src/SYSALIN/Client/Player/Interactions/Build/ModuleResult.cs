using System;

namespace SYSALIN.Client.Player.Interactions.Build
{
    /// <summary>
    /// One module change of a build: the module's type index, the socket's build mode and how the
    /// count of that module changes (1 built or upgraded, -1 taken down).
    /// </summary>
    [Serializable]
    public struct ModuleResult
    {
        public int typeIndex;
        public int buildMode;
        public int change;

        public ModuleResult(int typeIndex, int buildMode, int change)
        {
            this.typeIndex = typeIndex;
            this.buildMode = buildMode;
            this.change = change;
        }
    }
}
