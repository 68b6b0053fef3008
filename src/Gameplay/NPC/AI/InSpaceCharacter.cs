using SYSALIN.Space;

namespace Gameplay.NPC.AI
{
    /// <summary>
    /// A character floating in space outside any ship; when fuel limited, its jetpack fuel
    /// runs out.
    /// </summary>
    public class InSpaceCharacter : OrbitObject
    {
        public bool IsFuelLimited = true;
    }
}
