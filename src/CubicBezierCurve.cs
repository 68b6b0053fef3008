/*
 * Holds the four control points of a cubic Bezier curve and evaluates it for t from 0 to 1.
 * SamplePoint gives the position, and SampleVelocity gives its first derivative. BezierLength and
 * DrawGizmosPath both build on these two samplers.
 */
using Unity.Mathematics;
using UnityEngine;

public class CubicBezierCurve
{
    public float3 P0, P1, P2, P3;

    public float3 SamplePoint(float t)
    {
        // Cubic Bezier point
        float rt = 1 - t;
        var b0 = rt * rt * rt * P0;
        var b1 = 3 * rt * rt * t * P1;
        var b2 = 3 * rt * t * t * P2;
        var b3 = t * t * t * P3;
        return b0 + b1 + b2 + b3;
    }

    public float3 SampleVelocity(float t)
    {
        // Cubic Bezier velocity (first derivative)
        float rt = 1 - t;
        var v0 = 3 * rt * rt * (P1 - P0);
        var v1 = 6 * rt * t * (P2 - P1);
        var v2 = 3 * t * t * (P3 - P2);
        return v0 + v1 + v2;
    }

    /// <summary>
    /// Samples t = 0, 1/13, …, 1 and adds up the 13 straight distances between them. A chord is
    /// never longer than the arc it spans, so the result is a lower bound that gets closer with
    /// more samples.
    /// </summary>
    public float BezierLength()
    {
        int sample = 13;
        float arbitraryLength = 0;
        for (int i = 0; i < sample; i++)
        {
            arbitraryLength += math.distance(this.SamplePoint(1f / sample * i), this.SamplePoint(1f / sample * (i + 1)));
        }
        return arbitraryLength;
    }

    /// <summary>
    /// Draws each of 20 samples' velocity unscaled in yellow and red lines between consecutive
    /// samples. The check on i skips the last segment, so the red line ends at t = 0.95. Gizmos
    /// calls belong in a gizmo drawing callback.
    /// </summary>
    public void DrawGizmosPath()
    {
        int resolution = 20;
        for (int i = 0; i < resolution; i++)
        {
            var pos = SamplePoint(1f / resolution * i);
            var vel = SampleVelocity(1f / resolution * i);
            Gizmos.color = Color.yellow;
            Gizmos.DrawLine(pos, pos + vel);
            Gizmos.color = Color.red;
            if (i != resolution - 1)
                Gizmos.DrawLine(pos, SamplePoint(1f / resolution * (i + 1)));
        }
    }
}
