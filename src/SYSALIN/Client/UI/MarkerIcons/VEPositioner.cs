/*
 * Places a UI Toolkit marker for a world position. The point is projected to screen space and
 * shifted so the layout centre is the origin; if it lies in front of the camera and inside the
 * layout minus the border inset, the marker sits there and the outs give its distance from centre.
 * Otherwise SetOffScreenPosition rotates the marker and places it along that direction, and the
 * outs report off-screen with float.MaxValue as distance. The two UpdateMarkerPosition overloads
 * differ only in where the camera comes from.
 */
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UIElements;

namespace SYSALIN.Client.UI.MarkerIcons
{
    public static class VEPositioner
    {
        /// <summary>
        /// Inset kept clear on each side by the on-screen test and the off-screen clamp.
        /// </summary>
        public static readonly Vector2 border = new Vector2(100.0f, 100.0f);

        public static void UpdateMarkerPosition(VisualElement visualElement, Vector3 worldPosition, Vector2 layoutSize, out float distanceFromCenter, out bool isOnScreenHorizontally, out bool isOnScreenVertically)
        {
            // Without a camera the element is left where it is and the outs report off-screen.
            if (Cache.MainCamera == null)
            {
                distanceFromCenter = float.MaxValue;
                isOnScreenHorizontally = false;
                isOnScreenVertically = false;
                return;
            }

            Vector3 screenPoint = RenderTextureSpaceUtility.WorldToScreenPoint(Cache.MainCamera, worldPosition, false);
            // Pivot space puts the origin at the layout centre. Example: layout 1920x1080 and
            // screen point (1000, 600) give (40, 60).
            Vector2 pivotSpacePosition = (Vector2)screenPoint - layoutSize * 0.5f;
            // Viewport z below 0 marks a point behind the camera, which SetOffScreenPosition
            // mirrors.
            bool isBehindCamera = Cache.MainCamera.WorldToViewportPoint(worldPosition).z < 0.0f;

            if (IsPivotPositionOnScreen(pivotSpacePosition, screenPoint.z, layoutSize))
            {
                SetOnScreenPosition(visualElement, pivotSpacePosition);
                // Distance from centre, e.g. about 72.1 for (40, 60).
                distanceFromCenter = pivotSpacePosition.magnitude;
                isOnScreenHorizontally = true;
                isOnScreenVertically = true;
                return;
            }

            SetOffScreenPosition(visualElement, screenPoint, isBehindCamera, layoutSize);


            distanceFromCenter = float.MaxValue;
            isOnScreenHorizontally = false;
            isOnScreenVertically = false;
        }

        public static void SetOnScreenPosition(VisualElement marker, Vector2 targetPositionInPivotSpace)
        {
            marker.transform.position = targetPositionInPivotSpace;
        }

        public static void SetOffScreenPosition(VisualElement marker, Vector2 uiPosition, bool isBehindCamera, Vector2 layoutSize)
        {
            if (isBehindCamera)
            {
                // Mirrors the point through the layout centre, e.g. (100, 200) in a 1920x1080
                // layout becomes (1820, 880).
                uiPosition = new Vector2(layoutSize.x - uiPosition.x, layoutSize.y - uiPosition.y);
            }

            uiPosition -= layoutSize * 0.5f;

            // Calculate angle needed to rotate this marker around its center to point towards objective on screen perimeter
            float angle = Vector2.SignedAngle(Vector2.up, uiPosition) * Mathf.Deg2Rad;

            // A NaN angle falls back to 0, the same as a target straight up from centre.
            if (float.IsNaN(angle))
            {
                angle = 0.0f;
            }
            // The quarter turn is added to both the rotation and the direction computed next.
            angle += 0.5f * Mathf.PI;

            marker.transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            float x = Mathf.Cos(angle);
            float y = Mathf.Sin(angle);

            // m is the distance from centre and never exceeds 100: the dominant-axis branch takes
            // the smaller of 100, the offset beyond the border, and that divided by the direction
            // component. When |x| equals |y| neither branch runs and m stays 100. Example:
            // uiPosition (-1500, 0) gives angle pi, direction (-1, 0), m = 100 and position (100,
            // 0).
            float m = 100.0f;
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                float sign = Mathf.Sign(x);
                if (sign > 0)
                {
                    m = Mathf.Min(Mathf.Abs(uiPosition.x) - border.x, m);
                }
                else
                {
                    m = Mathf.Min(Mathf.Abs(uiPosition.x) - border.x, m);
                }
                m = Mathf.Min(Mathf.Abs(m / x), m);
            }

            if (Mathf.Abs(y) > Mathf.Abs(x))
            {
                float sign = Mathf.Sign(y);
                if (sign > 0)
                {
                    m = Mathf.Min(Mathf.Abs(uiPosition.y) - border.y, m);
                }
                else
                {
                    m = Mathf.Min(Mathf.Abs(uiPosition.y) - border.y, m);
                }
                m = Mathf.Min(Mathf.Abs(m / y), m);
            }

            Vector2 direction = new Vector2(x, y);
            Vector2 targetPositionInWorldSpace = direction * -m;
            marker.transform.position = targetPositionInWorldSpace;
        }

        public static bool IsPivotPositionOnScreen(Vector2 pivotSpacePosition, float zCoordinate, Vector2 size)
        {
            return IsPivotPositionHorizontallyOnScreen(pivotSpacePosition, zCoordinate, size)
                && IsPivotPositionVerticallyOnScreen(pivotSpacePosition, zCoordinate, size);
        }

        public static bool IsPivotPositionHorizontallyOnScreen(Vector2 pivotSpacePosition, float zCoordinate, Vector2 size)
        {
            return IsPivotPositionHorizontallyOnScreen(pivotSpacePosition, zCoordinate, size, border);
        }

        public static bool IsPivotPositionHorizontallyOnScreen(Vector2 pivotSpacePosition, float zCoordinate, Vector2 size, Vector2 border)
        {
            // Both axis tests also require z above 0. Example: a 1920-wide layout admits |x| below
            // 960 - 100 = 860.
            return zCoordinate > 0 && Mathf.Abs(pivotSpacePosition.x) < (size.x * 0.5f - border.x);
        }

        public static bool IsPivotPositionVerticallyOnScreen(Vector2 pivotSpacePosition, float zCoordinate, Vector2 size, Vector2 border)
        {
            return zCoordinate > 0 && Mathf.Abs(pivotSpacePosition.y) < (size.y * 0.5f - border.y);
        }

        public static bool IsPivotPositionVerticallyOnScreen(Vector2 pivotSpacePosition, float zCoordinate, Vector2 size)
        {
            return IsPivotPositionVerticallyOnScreen(pivotSpacePosition, zCoordinate, size, border);
        }

        /// CUSTOM METHODS //////////////////////////////////////////////////
        public static void UpdateMarkerPosition(Camera camera, VisualElement visualElement, Vector3 worldPosition, Vector2 layoutSize, out float distanceFromCenter, out bool isOnScreenHorizontally, out bool isOnScreenVertically)
        {
            // Same steps as the overload above, with the camera passed in instead of
            // Cache.MainCamera.
            if (camera == null)
            {
                distanceFromCenter = float.MaxValue;
                isOnScreenHorizontally = false;
                isOnScreenVertically = false;
                return;
            }
            Vector3 screenPoint = RenderTextureSpaceUtility.WorldToScreenPoint(camera, worldPosition, false);
            Vector2 pivotSpacePosition = (Vector2)screenPoint - layoutSize * 0.5f;
            bool isBehindCamera = camera.WorldToViewportPoint(worldPosition).z < 0.0f;

            if (IsPivotPositionOnScreen(pivotSpacePosition, screenPoint.z, layoutSize))
            {
                SetOnScreenPosition(visualElement, pivotSpacePosition);
                distanceFromCenter = pivotSpacePosition.magnitude;
                isOnScreenHorizontally = true;
                isOnScreenVertically = true;
                return;
            }

            SetOffScreenPosition(visualElement, screenPoint, isBehindCamera, layoutSize);


            distanceFromCenter = float.MaxValue;
            isOnScreenHorizontally = false;
            isOnScreenVertically = false;
        }
    }
}
