using UnityEngine;

namespace VFX.Weapons
{
    public partial class LaserGuideLine
    {
        /// <summary>
        /// Where the guide line ends, in world space; CurveUpdate draws the lines to it.
        /// </summary>
        public Vector3 EndPoint;

        /// <summary>
        /// Lays every line from this object to EndPoint, cut at maxDistance when one is set, and
        /// thins it by lineWidthCurve over the length when modifyLineWidth is on. The hit effect
        /// sits at the line's end.
        /// </summary>
        public void CurveUpdate()
        {
            Vector3 start = transform.position;
            Vector3 toEnd = EndPoint - start;
            float length = toEnd.magnitude;
            if (maxDistance > 0f && length > maxDistance)
            {
                toEnd = toEnd.normalized * maxDistance;
                length = maxDistance;
            }
            Vector3 end = start + toEnd;

            if (lineRenderers != null)
            {
                foreach (var line in lineRenderers)
                {
                    if (line == null)
                    {
                        continue;
                    }
                    line.positionCount = 2;
                    line.SetPosition(0, start);
                    line.SetPosition(1, end);
                    if (modifyLineWidth && lineWidthCurve != null)
                    {
                        float t = maxDistance > 0f ? length / maxDistance : 1f;
                        float width = Mathf.Lerp(minLineWidth, maxLineWidth, lineWidthCurve.Evaluate(t));
                        line.startWidth = width;
                        line.endWidth = width;
                    }
                }
            }

            if (hitEffect != null)
            {
                hitEffect.position = end;
            }
        }
    }
}
