/*
 * Base for anything drawn as a marker: an icon, a text, a sort order and a world position that
 * either follows a transform or stays fixed.
 */
using SYSALIN.Ship.Object;
using SYSALIN.Space;
using UnityEngine;

namespace UI.ObjectMarker
{
    public abstract class MarkerPosition
    {
        public EventVariable<Sprite> Icon;
        public string Text;
        public Transform FollowTarget;
        public EMarkerSortOrder SortOrder = EMarkerSortOrder.Default;

        public bool isFollowingTransform = false;
        public Vector3 position;

        /// <summary>
        /// When following a transform, FollowTarget must be set. Otherwise the stored position is
        /// returned.
        /// </summary>
        public virtual Vector3 WorldPos => isFollowingTransform ? FollowTarget.position : position;
        
    }
}
