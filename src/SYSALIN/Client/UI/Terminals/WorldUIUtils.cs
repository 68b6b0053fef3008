/*
 * Converts between world and panel positions by swapping the Y and Z axes and scaling by 0.375
 * times MathUtils.BiggestEdge of the half layout size. PanelToWorldPosition uses the reciprocal
 * factor.
 */
using UnityEngine;
using SYSALIN.Math;

namespace SYSALIN.Client.UI.Terminals
{
    public static class WorldUiUtils
    {
        public static Vector3 WorldToPanelPosition(Vector2 halfLayoutSize, Vector3 worldPosition)
        {
            var scale = MathUtils.BiggestEdge(halfLayoutSize);
            // For example, if BiggestEdge returns 400, the multiplier is 150, and world (2,5,3)
            // becomes panel (300,450,750).
            var scaleMultiplier = scale * 0.375f;
            
            var result = worldPosition;

            result.x = worldPosition.x * scaleMultiplier;
            result.y = worldPosition.z * scaleMultiplier;
            result.z = worldPosition.y * scaleMultiplier;
            
            return result;
        }

        public static Vector3 PanelToWorldPosition(Vector2 halfLayoutSize, Vector2 panelPos)
        {
            var scale = MathUtils.BiggestEdge(halfLayoutSize);
            // If the scale is 0, this factor is infinite.
            var scaleMultiplier = 1f / (scale * 0.375f);
            
            // Only x and z are set. The returned y is always 0.
            var result = new Vector3();

            result.x = panelPos.x * scaleMultiplier;
            result.z = panelPos.y * scaleMultiplier;
            
            return result;
        }
    }
}
