using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Object;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class ConstructionProcess
    {
        /// <summary>
        /// Which module is being built and where, as the build box named it; null for a process read
        /// from a stream.
        /// </summary>
        public TypeId TypeId;

        public ConstructionProcess(BuildProcessController processController, int requesterActorId, BuildSocket socket,
            ConstructionState constructionState, float stateTimer)
            : base(processController, requesterActorId, socket, constructionState, stateTimer)
        {
        }

        public ConstructionProcess(BuildProcessController processController, int requesterActorId, BuildSocket socket,
            ConstructionState constructionState, float stateTimer, TypeId typeId, BuildBox buildBox)
            : base(processController, requesterActorId, socket, constructionState, stateTimer)
        {
            TypeId = typeId;
            _buildBox = buildBox;
        }
    }
}
