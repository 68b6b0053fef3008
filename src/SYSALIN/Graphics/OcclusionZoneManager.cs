using UnityEngine;

namespace SYSALIN.Graphics
{
    /// <summary>
    /// Node whose renderers are toggled by the occlusion zone it belongs to.
    /// </summary>
    public interface IOcclusionNode
    {
        public bool HideOnLocalPlayerIsInSpace { get; }
        /// <summary>
        /// Each Hide flag applies to its own case: the player in space or in a turret.
        /// </summary>
        public bool HideOnLocalPlayerIsInTurret { get; }

        public OcclusionZoneType OcclusionZone { get; }

        public Vector3 WorldPosition { get; }

        /// <summary>
        /// The node this one is registered under (null at the root of the tree).
        /// </summary>
        public IOcclusionNode ParentOcclusionNode { get; set; }

        /// <summary>
        /// Passing false hides the renderers and true shows them.
        /// </summary>
        public void ToggleRenderers(bool show);

        /// <summary>
        /// Child nodes are registered so they can follow their parent.
        /// </summary>
        public void RegisterChild(IOcclusionNode childNode);

        public void UnregisterChild(IOcclusionNode childNode);
    }
    /// <summary>
    /// None is 0, so an unset zone is excluded.
    /// </summary>
    public enum OcclusionZoneType
    {
        None,
        Bridge,         //Zone occlusion also toggles whether the player can free look
        Engine,
        Airlock,
        Generator,
        Shield,
        Forward,
        Rear,
        Elevator,
        MidStairs,
        CloneTube,      //Dynamic player visibility control, big exception to the player rule, all other rules apply
        Exterior,
        CenterCorridor,
        Lounge,
        Fabricator
    }
}
