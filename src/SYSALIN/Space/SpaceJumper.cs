using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Space
{
    /// <summary>
    /// An orbit object that arrives in its sector by a jump-in: while its jump-in controller runs,
    /// it is entering, along that jump's trajectory.
    /// </summary>
    public class SpaceJumper : OrbitObject
    {
        public JumpInController JumpIn => GetComponent<JumpInController>();

        public bool IsEntering => JumpIn != null && JumpIn.Config != null && !JumpIn.Finished;

        public JumpInConfig Trajectory => JumpIn != null ? JumpIn.Config : null;
    }
}
