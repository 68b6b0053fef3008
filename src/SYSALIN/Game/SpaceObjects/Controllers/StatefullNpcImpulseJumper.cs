using System;
using Gameplay.NPC.AI;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    /// <summary>
    /// Tells the NPC controllers about the state changes of the NPCs' void jumps.
    /// </summary>
    public class StatefullNpcImpulseJumper
    {
        /// <summary>
        /// The jumper's notice: listeners added to Delegate hear every jump state change.
        /// </summary>
        public class JumperNotice
        {
            public Action<VoidJumpInstanceData> Delegate;

            public void Notify(VoidJumpInstanceData data)
            {
                Delegate?.Invoke(data);
            }
        }

        public static readonly StatefullNpcImpulseJumper Instance = new StatefullNpcImpulseJumper();

        public readonly JumperNotice Jumper = new JumperNotice();
    }
}
