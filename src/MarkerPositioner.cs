using System.Collections.Generic;
using UI.ObjectMarker;
using UI.Vector;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UIElements;

/// <summary>
/// Places markers over world positions each frame, clamping them toward the screen edge when off
/// screen or behind the camera.
/// </summary>
public abstract class MarkerPositioner : MonoBehaviour
{
    public Vector2 ClampMargin = new Vector2(170f, 100f);

    [FormerlySerializedAs("focusRadius")]
    public float FocusRadius;
    public float FadeoutRadius;

    public List<MarkerVisibility> Visibility = new List<MarkerVisibility>();
    public Dictionary<ObjectMarkerData.EMarkerType, MarkerVisibility> markerVisibilities = new Dictionary<ObjectMarkerData.EMarkerType, MarkerVisibility>();
    public VisualElement container = null;
    /// <summary>
    /// The markers this positioner places, and the element they are added to (the container).
    /// </summary>
    public List<BaseMarkerVE> src = new List<BaseMarkerVE>();
    public VisualElement _container => container;
    public Dictionary<EMarkerSortOrder, VisualElement> sortingContainers = new Dictionary<EMarkerSortOrder, VisualElement>();

    public BaseMarkerVE focusedMarker = null;

    //Render variables
    public float MinScale;
    public float MinDistance;
    public float MaxDistance;

    public float distanceFromCenter; //amount of direction before it switches to placed on outside of screen
    public Vector2 layoutSize;

    public Camera mainCamera = null;

    public float markerMultiplierSetting => MarkerVisibility.markerMultiplierSetting;

    public virtual void Awake()
    {
        // These are static settings shared by all MarkerVisibility instances, so the last
        // positioner to wake sets them.
        MarkerVisibility.fadeoutRadius = FadeoutRadius;
        MarkerVisibility.focusRadius = FocusRadius;

        foreach (var vis in Visibility)
            markerVisibilities.Add(vis.MarkerType, vis);
    }

    public virtual void OnClampChanged(BaseMarkerVE marker, bool state)
    {
        marker.ClampToBounds = state;
    }

    public void PositionMarkers<T>(List<T> markers) where T : BaseMarkerVE
    {
        for (int i = 0; i < markers.Count; i++)
        {
            BaseMarkerVE m = markers[i];
            // Hovered markers keep their current position so they don't move under the cursor.
            if (!m.IsVisible || m.IsHovered)
                continue;

            Transform(m);
        }
    }

    public void Transform(BaseMarkerVE m)
    {
        var playerTarget = m.WorldPos;
        var lSize = m.layout.size;

        var width = lSize.x;
        var height = lSize.y;

        var pivotOffset = new Vector2(width / 2f, height / 2f);

        var direction = playerTarget - mainCamera.transform.position;
        var fwd = mainCamera.transform.forward;
        // A negative dot means the target is behind the camera, which switches the clamp mode
        // below.
        var dot = Vector3.Dot(fwd, direction);

        var translatedTarget = GetLayoutPosition(m);

        m.TranslatedPosition = translatedTarget;

        // Clamp the position within the canvas boundary.
        var clampedPosition = ClampToContainer(container, translatedTarget, pivotOffset, dot < 0, out bool clamped);
        m.Clamped = clamped;
        var style = m.style;

        // Translate puts the marker's centre on the position, hence subtracting half its width and
        // height.
        style.translate = new StyleTranslate(new Translate(new Length(clampedPosition.x - width / 2f, LengthUnit.Pixel), new Length(clampedPosition.y - height / 2f, LengthUnit.Pixel)));

        style.scale = new StyleScale(new Scale()
        {
            value = new Vector2(GetScale(m), GetScale(m))
        });

    } 

    public Vector2 GetLayoutPosition(BaseMarkerVE m)
    {
        return m.WorldPos.ToScreenPosition();
    }

    public Vector2 ClampToContainer(VisualElement container, Vector2 pos, Vector2 pivotOffset, bool behindCamera, out bool clamped) //container is markercontainer
    {
        // Bounds are the container size minus margin and pivot offset, widened by a buffer from
        // markerMultiplierSetting. Width 1920 with setting 0.9 gives a 96 px buffer, doubled on
        // the left edge when behind the camera.
        var userMargin = ClampMargin;

        clamped = false;

        var lSize = container.layout.size;
        var width = lSize.x;
        var height = lSize.y;

        // Define the boundaries of the canvas
        var minimumX = userMargin.x + pivotOffset.x;
        var maximumX = width - (userMargin.x + pivotOffset.x);
        var minimumY = userMargin.y + pivotOffset.y;
        var maximumY = height - (userMargin.y + pivotOffset.y);

        var midX =( maximumX+ minimumX) / 2;
        var midY = (maximumY + minimumY) / 2;

        var amountToAdd = (width - width*markerMultiplierSetting ) /2; //since there is a % set to how far from the screen border we want to clamp we need a some sort of buffer

        minimumX -= amountToAdd *(1+behindCamera.ToInt());
        minimumY -= amountToAdd;
        maximumX += amountToAdd;
        maximumY += amountToAdd;


        // Behind the camera the position is pinned straight to the bounds. In front it is pulled
        // from the centre toward the bound, scaled by the setting.
        if (behindCamera) //did shift buffer around to make markers not switch directions in the middle of screen doing rotation, and rather place it at a bounds while rotating
        {
            if (pos.x < minimumX)
            {
                clamped = true;
                pos.x = minimumX;
            }
            else if (pos.x > maximumX)
            {
                clamped = true;
                pos.x = maximumX;
            }

            if (pos.y < minimumY)
            {
                clamped = true;
                pos.y = minimumY;
            }
            else if (pos.y > maximumY)
            {
                clamped = true;
                pos.y = maximumY;
            }

            return pos;
        }

        // Clamp the X coordinate
        if (pos.x < minimumX)
        {
            clamped = true;
            // With midX 960, minimumX 200 and setting 0.9 this gives 960 - 760 * 0.9 = 276.
            pos.x = midX + (minimumX - midX)*markerMultiplierSetting;
        }
        else if (pos.x > maximumX)
        {
            clamped = true;
            pos.x = midX + (maximumX - midX) * markerMultiplierSetting;
        }
        // Clamp the Y coordinate
        if (pos.y < minimumY)
        {
            clamped = true;
            pos.y = midY + (minimumY - midY) * markerMultiplierSetting;
        }
        else if (pos.y > maximumY)
        {
            clamped = true;
            pos.y = midY + (maximumY - midY) * markerMultiplierSetting;
        }
        return pos;

    }

    public float GetScale(BaseMarkerVE m)
    {
        var distance = Vector3.Distance(mainCamera.transform.position, m.WorldPos);
        // InverseLerp clamps to 0..1, so markers nearer than MinDistance stay at scale 1 and those
        // beyond MaxDistance stay at MinScale.
        var normalized = Mathf.InverseLerp(MinDistance, MaxDistance, distance);
        return Mathf.Lerp(1, MinScale, normalized);
    }
}
