using System.Collections.Generic;

namespace SYSALIN.Game
{
    /// <summary>
    /// The space post-processing effects and, for each source, whether it is in space.
    /// </summary>
    public class PostProcessHandler
    {
        public enum SPACE_FX
        {
            Player
        }

        public static PostProcessHandler I = new PostProcessHandler();

        public readonly Dictionary<SPACE_FX, bool> InSpace = new Dictionary<SPACE_FX, bool>();

        public void SetInSpace(SPACE_FX source, bool inSpace)
        {
            InSpace[source] = inSpace;
        }
    }
}
