using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Components;
using UnityEngine.UIElements;

public abstract partial class BaseMarkerVE
{
    public const string PING_CONTAINER = "PingContainer";

    /// <summary>
    /// The object the marker stands for; pings on the same object join the marker.
    /// </summary>
    public Transform Target;

    /// <summary>
    /// The pings shown on this marker, and those it keeps while hidden.
    /// </summary>
    public readonly List<VisualElement> ActiveMarkers = new List<VisualElement>();
    public readonly List<VisualElement> InactiveMarkers = new List<VisualElement>();

    /// <summary>
    /// Whether the pings on this marker show their text, and their distance.
    /// </summary>
    public bool HideMarkers;
    public bool HideDistanceMarkers;

    /// <summary>
    /// The localized name the marker gives the pings on it, if any.
    /// </summary>
    public LocalizeStringEvent LocalizedEvent;

    public bool Visible
    {
        get => IsVisible;
        set => IsVisible = value;
    }

    /// <summary>
    /// Metres from the main camera to the marker, rounded; 0 without a camera.
    /// </summary>
    public int CurrentDistance => Camera.main != null ? Mathf.RoundToInt(Vector3.Distance(Camera.main.transform.position, WorldPos)) : 0;

    /// <summary>
    /// Puts a ping on this marker, in its ping container (made on the first ping).
    /// </summary>
    public void AddMarker(VisualElement ping)
    {
        var container = this.Q<VisualElement>(PING_CONTAINER);
        if (container == null)
        {
            container = new VisualElement { name = PING_CONTAINER };
            Add(container);
        }

        if (!ActiveMarkers.Contains(ping))
            ActiveMarkers.Add(ping);
    }
}
