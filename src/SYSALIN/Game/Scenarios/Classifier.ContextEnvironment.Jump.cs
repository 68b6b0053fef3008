using SYSALIN.Game.SpaceObjects.Controllers.ImpulseJumping;

namespace SYSALIN.Game.Scenarios
{
    public partial class Classifier
    {
        public partial class ContextEnvironment
        {
            /// <summary>
            /// The impulse jumper of the triggering object; null when it has none.
            /// </summary>
            public NpcImpulseJumper JumpController
            {
                get
                {
                    var orbitObject = m_id.GetOrbitObject();
                    return orbitObject != null ? orbitObject.GetComponent<NpcImpulseJumper>() : null;
                }
            }
        }
    }
}
