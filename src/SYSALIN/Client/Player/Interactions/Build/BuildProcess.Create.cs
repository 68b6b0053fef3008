using SYSALIN.Ship.Hull;

namespace SYSALIN.Client.Player.Interactions.Build
{
    public abstract partial class BuildProcess
    {
        /// <summary>
        /// A process the controller runs for the requesting player on the socket, starting in the
        /// given state with the time already spent in it.
        /// </summary>
        protected BuildProcess(BuildProcessController processController, int requesterActorId, BuildSocket socket,
            ConstructionState constructionState, float stateTimer)
        {
            _processController = processController;
            _requesterActorId = requesterActorId;
            _socket = socket;
            _constructionState = constructionState;
            _stateTimer = stateTimer;
        }
    }
}
