 /*
  * Generates random positions for debris by filling a caller-supplied array for sphere-surface,
  * torus, cylinder or curve layouts. Every method draws only from the System.Random passed in, so
  * a seeded generator reproduces the same layout. The fill methods write indices 0 to count-1 and
  * need the array to be at least that long; the spawner resizes it just before calling.
  */
 using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace VFX
{
    public static class DebrisPositionUtils
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Vector3 GetRandomPointInSphere(float radius, System.Random seed)
        {
            float u = (float)seed.NextDouble();
            float v = (float)seed.NextDouble();
            float theta = u * 2.0f * Mathf.PI;
            // Taking acos of a value uniform in [-1, 1] makes cos(phi) uniform, which spreads
            // points evenly over the surface instead of bunching them at the poles. Example: u =
            // 0.25, v = 0.5 give theta = pi/2, phi = pi/2 and the point (0, radius, 0).
            float phi = Mathf.Acos(2.0f * v - 1.0f);
            float x = Mathf.Sin(phi) * Mathf.Cos(theta) * radius;
            float y = Mathf.Sin(phi) * Mathf.Sin(theta) * radius;
            float z = Mathf.Cos(phi) * radius;

            // The vector's length is exactly radius, since sin²φ(cos²θ + sin²θ) + cos²φ = 1, so
            // the point lies on the sphere's surface.
            return new Vector3(x, y, z);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetLocalPositionsInsideCurve(ref Vector3[] array, int count, Transform[] linePositions, float lineThickness,
            AnimationCurve lineThicknessCurve, System.Random seed)
        {
            for (var i = 0; i < count; i++)
            {
                // Next excludes its upper bound, so any line point can be picked; an empty array
                // makes Next(0, 0) return 0 and the indexing throws.
                Transform thisPiecePosition = linePositions[seed.Next(0, linePositions.Length)];
                Vector3 randomPointInSphere = GetRandomPointInSphere(1.0f, seed);
                // Each axis of a unit-sphere point, a value in [-1, 1], goes through the thickness
                // curve separately and is scaled by lineThickness, so the curve's shape over [-1,
                // 1] sets the spread around the chosen point.
                Vector3 positionInCurve = new Vector3(
                    lineThicknessCurve.Evaluate(randomPointInSphere.x) * lineThickness,
                    lineThicknessCurve.Evaluate(randomPointInSphere.y) * lineThickness,
                    lineThicknessCurve.Evaluate(randomPointInSphere.z) * lineThickness);

                // The offset is added to the chosen transform's world position as returned by
                // Transform.position.
                array[i] = thisPiecePosition.position + positionInCurve;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetLocalPositionsInsideSphere(ref Vector3[] array, int count, float radius,
            System.Random seed)
        {
            // Each slot gets an independent surface point from the shared generator, so the order
            // of calls fixes the layout for a given seed.
            for (var i = 0; i < count; i++)
            {
                array[i] = GetRandomPointInSphere(radius, seed);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetLocalPositionsInsideTorus(ref Vector3[] array, int count, float radius,
            float tubeRadius, System.Random seed)
        {
            for (var i = 0; i < count; i++)
            {
                float theta = (float)seed.NextDouble() *
                              2.0f * Mathf.PI; // parametric angle for the circle
                float u = (float)seed.NextDouble() *
                          2.0f * Mathf.PI; // parametric angle for the tube

                // r ranges from 0 up to tubeRadius; DistributionType.Torus passes
                // torusInnerRingPercentage here, so for example 60 and 40 give r between 0 and
                // 40 around the ring.
                float r = (float)(seed.NextDouble() * tubeRadius);

                // The ring's centre circle has radius 'radius' in the XZ plane; the tube offset
                // r·cos(u) is added along the ring's radial direction and r·sin(u) along Y.
                // Example: theta = 0, u = 0, r = 10, radius = 60 gives (70, 0, 0).
                float x = Mathf.Cos(theta) * (radius + r * Mathf.Cos(u));
                float y = r * Mathf.Sin(u);
                float z = Mathf.Sin(theta) * (radius + r * Mathf.Cos(u));

                array[i] = new Vector3(x, y, z);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetLocalPositionsInsideCylinder(ref Vector3[] array, int count, float radius, float height, 
            Quaternion rotation, System.Random randomNumberGenerator)
        {
            // Base vector of length radius along the rotated forward axis; every point scales it
            // by w, so w sets both the distance from the axis and the sweep angle below.
            Vector3 forwardBaseSphere = rotation * Vector3.forward * radius;
            
            for (var i = 0; i < count; i++)
            {
                float w = (float)randomNumberGenerator.NextDouble();
                float t = (float)randomNumberGenerator.NextDouble();
                
                // The same w drives the spin about the rotated up axis: w = 0.5 gives half the
                // radius and a 180 degree turn, w close to 1 nearly the full radius and a full
                // turn.
                Quaternion rotationRotate = Quaternion.AngleAxis(360.0f * w, rotation * Vector3.up);
                
                // t in [0, 1) gives a height from 0 up to just under height along the rotated up
                // axis; for example height 500 and t 0.2 give 100.
                float y = height * t;
                array[i] = (forwardBaseSphere * w) + (rotation * Vector3.up * y);
                // Rotating about the up axis leaves the height part unchanged and swings only the
                // radial part around the axis.
                array[i] = rotationRotate * array[i];
            }
        }
    }
}
