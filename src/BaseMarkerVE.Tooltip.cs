using UnityEngine;

public abstract partial class BaseMarkerVE
{
    /// <summary>
    /// Share of the tooltip's width kept clear at the right edge, and of the panel's top margin
    /// added above the tooltip, when a tooltip is placed over this marker.
    /// </summary>
    public float bottomWeight;
    public float topWeight;

    /// <summary>
    /// The side the tooltip over this marker was anchored to when it was last placed.
    /// </summary>
    public bool _anchorRightSide = true;
    public bool _anchorBottom;

    /// <summary>
    /// The marker's centre in panel space, as laid out.
    /// </summary>
    public Vector3 position => worldBound.center;
}
