/*
 * Holds one summon's duration, the orbit object that jumps, and its context info.
 */
using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;
using SYSALIN.Space;
using Client.Player.Interactions;

namespace Gameplay.NPC.AI
{
    public partial class SummonInstanceData
    {
        public float SummonDuration;
        public OrbitObject Jumper;
        public ContextInfo ContextInfo;
    }
}
