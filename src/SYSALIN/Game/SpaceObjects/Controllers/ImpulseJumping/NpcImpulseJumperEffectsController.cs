/*
 * NPC variant of the impulse jump effects controller: Awake only looks up the NpcAI in children or
 * parents instead of running the base setup, and OnDestroy does nothing.
 */
using System.Runtime.CompilerServices;
namespace SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping
{
    public partial class NpcImpulseJumperEffectsController : ImpulseJumpEffectsController
    {
        public NpcImpulseJumper impulseJumper;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Awake()
        {
            _npc = gameObject.GetComponentInChildrenOrParent<Gameplay.NPC.AI.NpcAI>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnDestroy()
        {
        }
    }
}
