using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Space
{
    /// <summary>
    /// Adds controllers to an orbit object, such as the jump-in that brings a spawned ship into
    /// its sector.
    /// </summary>
    public partial class OrbitObjectControllers
    {
        private readonly OrbitObject _owner;

        public OrbitObjectControllers(OrbitObject owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Adds a jump-in controller with <paramref name="config"/>; it starts at once when
        /// <paramref name="startNow"/> is set, else it waits with its config.
        /// </summary>
        public T AddController<T>(JumpInConfig config, bool startNow) where T : JumpInController
        {
            var controller = _owner.gameObject.AddComponent<T>();
            if (startNow)
            {
                controller.Begin(config);
            }
            else
            {
                controller.Config = config;
            }
            return controller;
        }
    }
}
