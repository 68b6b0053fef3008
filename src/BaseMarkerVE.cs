/*
 * Base UI Toolkit element for world-space markers: a subclass supplies WorldPos, and when the
 * element attaches to a panel Setup looks up an inner container whose class list then carries the
 * hidden and player-hover state. Fade adds or removes the hidden class only when needed,
 * SetVisibility pairs it with the IsVisible flag, and Reset turns visibility and hover off
 * together. Every member that touches the container needs Setup to have run first, since the
 * container is only found then.
 */
using System;
using UI.ObjectMarker;
using UnityEngine;
using UnityEngine.UIElements;

public abstract partial class BaseMarkerVE : StateVE
{
    public abstract Vector3 WorldPos { get; }
    public const string MARKER_PLAYER_HOVER = "marker-player-hovered";
    public const string MARKER_CONTAINER_HIDDEN = "marker-icon-hidden";

    public Vector2 TranslatedPosition = Vector2.zero;
    public bool ShowTooltip = false;
    public bool Clamped = false;
    public bool ClampToBounds = false;

    public bool IsVisible;
    public bool IsHovered;

    public Action OnRemovedFromContainer;
    public VisualElement _markerContainer;

    public BaseMarkerVE() : base("data-container")
    {
        RegisterCallback<AttachToPanelEvent>(Setup);
    }

    public virtual void Setup(AttachToPanelEvent evt)
    {
        _markerContainer = this.Q<VisualElement>("marker-icon-hidden");
    }


    /// <summary>
    /// True only when both agree: IsVisible was set by SetVisibility and the container lacks the
    /// hidden class, so a bare Fade(true) on a marker never made visible still reads false.
    /// </summary>
    public virtual bool IsMarkerDisplayed => IsVisible && !_markerContainer.ClassListContains(MARKER_CONTAINER_HIDDEN);
    public void Fade(bool state)
    {
        if (state)
        {
            if (_markerContainer.ClassListContains(MARKER_CONTAINER_HIDDEN)) _markerContainer.RemoveFromClassList(MARKER_CONTAINER_HIDDEN);
        }
        else
        {
            if (!_markerContainer.ClassListContains(MARKER_CONTAINER_HIDDEN)) _markerContainer.AddToClassList(MARKER_CONTAINER_HIDDEN);
        }
    }

    public virtual void SetVisibility(bool shouldBeVisible)
    {
        Fade(shouldBeVisible);
        IsVisible = shouldBeVisible;
    }

    public virtual void Reset()
    {
        IsVisible = false;
        Fade(false);
        SetPlayerHover(false);
    }

    public virtual void SetPlayerHover(bool state)
    {
        if (state)
        {
            _markerContainer.AddToClassList(MARKER_PLAYER_HOVER);
            OnPlayerHover(true);
        }
        else
        {
            _markerContainer.RemoveFromClassList(MARKER_PLAYER_HOVER);
            OnPlayerHover(false);
        }
    }

    public virtual void OnPlayerHover(bool state)
    {

    }
}
