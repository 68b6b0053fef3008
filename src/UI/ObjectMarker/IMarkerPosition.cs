/*
 * A marker's visual element, icon and text, plus a transform to follow; WorldPos reports its
 * position, and Dispose releases it.
 */
using System;
using UnityEngine;

namespace UI.ObjectMarker
{
    public interface IMarkerPosition
    {
        BaseMarkerVE Ve { get; set; }
        Sprite Icon { get; set; }
        String Text { get; set; }
        Transform FollowTarget { get; set; }
        Vector3 WorldPos { get; }
        void Dispose();
    }
}
