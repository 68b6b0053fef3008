using Photon.Pun;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Game.SpaceObjects.Controllers
{
    public partial class InterceptorController
    {
        /// <summary>
        /// What a command sent to every client does to the interceptor's patrol.
        /// </summary>
        public enum CommandMode
        {
            Cleared,
            SetPatrol
        }

        /// <summary>
        /// Runs on every client: SetPatrol rebuilds the patrol command from its parts (the orbit
        /// object found by name), Cleared drops it so the patrol falls back to the craft itself.
        /// </summary>
        [PunRPC]
        public void SetCommand(CommandMode mode, int patrolMode = 0, string orbitObjectName = null, Vector3 patrolPoint = default,
            float maxWaypointRotation = 0f, float minPatrolDistance = 0f, float maxPatrolDistance = 0f)
        {
            if (patrolLogic == null)
            {
                return;
            }

            switch (mode)
            {
                case CommandMode.Cleared:
                    patrolLogic.patrolCommand = default;
                    break;
                case CommandMode.SetPatrol:
                    var found = string.IsNullOrEmpty(orbitObjectName) ? null : GameObject.Find(orbitObjectName);
                    var orbitObject = found != null ? found.GetComponent<OrbitObject>() : null;
                    patrolLogic.patrolCommand = new PatrolCommand((PatrolMode)patrolMode, orbitObject, patrolPoint,
                        maxWaypointRotation, minPatrolDistance, maxPatrolDistance);
                    break;
            }
        }
    }
}
