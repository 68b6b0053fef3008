using UnityEngine;

namespace SYSALIN.Game.SpaceObjects
{
    public partial interface ISwarm
    {
        /// <summary>
        /// The object that shows the swarm in the world.
        /// </summary>
        GameObject VisibleRoot { get; }

        /// <summary>
        /// The swarm's fixed random seed, the same on every client.
        /// </summary>
        int Seed { get; }

        /// <summary>
        /// How dangerous the swarm is to a player outside the ship; scales its chance to engage.
        /// </summary>
        float ThreatLevel { get; }
    }
}
