/*
 * Constructors for a deconstruction process: both hand the controller, requester, socket, state
 * and timer to the base class, and the second also records the module being deconstructed in
 * _module, which the first leaves at its default value.
 */
using SYSALIN.Ship.Hull;
using SYSALIN.Ship.Modules;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public partial class DeconstructionProcess
    {
        public DeconstructionProcess(BuildProcessController processController, int requesterActorId, BuildSocket socket,
            ConstructionState constructionState, float stateTimer)
            : base(processController, requesterActorId, socket, constructionState, stateTimer)
        {
        }

        public DeconstructionProcess(BuildProcessController processController, int requesterActorId, BuildSocket socket,
            ConstructionState constructionState, float stateTimer, CellModule module)
            : base(processController, requesterActorId, socket, constructionState, stateTimer)
        {
            _module = module;
        }
    }
}
