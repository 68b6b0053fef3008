/*
 * Collects static geometric tests for boxes and triangles, with no shared state. The box-collider
 * sphere test works in the box's local space. The AABB helpers take float3 min and max corners.
 * RayBBox intersects per-axis slabs, RayTriangle returns barycentric coordinates, and
 * ClosestPointTriangle finds the nearest point by testing vertex, edge and face regions.
 */
using System.Runtime.CompilerServices;
using Unity.Mathematics;
using UnityEngine;
using static Unity.Mathematics.math;

public static class Intersect
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool BoxColliderSphere(Transform boxTransform, Vector3 boxCenter, Vector3 boxSize, Vector3 point, float radius, out Vector3 hitPoint) {
        var boxExtents = boxSize / 2;
        var rotationMatrix = boxTransform.localToWorldMatrix;
        // Passes the point through InverseTransformPointMatrix with the box's local-to-world
        // matrix and subtracts the collider center; the tests below then treat the box as spanning
        // -extents to +extents around the origin.
        point = point.InverseTransformPointMatrix(rotationMatrix) - boxCenter;

        // Per axis, delta is how far the point lies beyond the box face; it is negative inside,
        // which the clamp turns to 0. For example, with extents (1,1,1) and point (3,0,0), x gives
        // max(-4, 2) = 2 and the other axes clamp to 0, so the distance is 2.
        var delta = max(-boxExtents - point, point - boxExtents);
        delta = clamp(delta, 0, math.INFINITY);
        // Strictly greater, so a sphere touching at exactly radius counts as a hit.
        if (length(delta) > radius) {
            // On a miss, hitPoint is the local point clamped into the range built from boxCenter
            // and boxExtents; it is not converted back to world space.
            hitPoint = PointOutsideBox(boxCenter, boxExtents, point);
            return false;
        }

        // On a hit, hitPoint is simply boxCenter, in the collider's local coordinates.
        hitPoint = PointInsideBox(boxCenter, boxExtents);
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Vector3 PointOutsideBox(Vector3 boxCenter, Vector3 boxExtents, Vector3 point)
    {
        // Clamping each axis into [min, max] gives the point of an axis-aligned box that is
        // nearest to point.
        var min = boxCenter - boxExtents;
        var max = boxCenter + boxExtents;

        return new Vector3(
            Mathf.Clamp(point.x, min.x, max.x),
            Mathf.Clamp(point.y, min.y, max.y),
            Mathf.Clamp(point.z, min.z, max.z));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Vector3 PointInsideBox(Vector3 boxCenter, Vector3 boxExtents)
    {
        return boxCenter;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool BoxColliderSphere(BoxCollider boxCollider, Vector3 point, float radius, out Vector3 hitPoint)
    {
        return BoxColliderSphere(boxCollider.transform, 
            boxCollider.center, 
            boxCollider.size, 
            point, 
            radius, 
            out hitPoint);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool BoxColliderSphere(BoxCollider boxCollider, Vector3 point, float radius)
    {
        // Discards the hit point and keeps only the result.
        return BoxColliderSphere(boxCollider, point, radius, out var _);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool PointAABB(float3 p, float3 bbmin, float3 bbmax) => 
        all(p >= bbmin) && all(p <= bbmax);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float PointAABBDistance(float3 p, float3 bbmin, float3 bbmax)
    {
        // Sums the per-axis gaps rather than taking a Euclidean length: p (3,4,0) against the box
        // [0,1] on every axis gives 2 + 3 = 5, not about 3.6.
        var d = 0.0f;

        for (var i = 0; i < 3; i++)
        {
            if (p[i] < bbmin[i])
                d += abs(p[i] - bbmin[i]);

            if (p[i] > bbmax[i])
                d += abs(p[i] - bbmax[i]);
        }

        return d;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float3 NearestPointAABB(float3 p, float3 bbmin, float3 bbmax)
    {
        // Each axis is clamped into [bbmin, bbmax], so a point inside the box comes back
        // unchanged.
        var nearestPoint = Unity.Mathematics.float3.zero;

        for(var i = 0; i < 3; i++)
        {
            if (p[i] < bbmin[i])
                nearestPoint[i] = bbmin[i];
            else if (p[i] > bbmax[i])
                nearestPoint[i] = bbmax[i];
            else
                nearestPoint[i] = p[i];
        }

        return nearestPoint;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool SphereAABB(float3 spherePos, float radius, float3 bbmin, float3 bbmax) => 
        PointAABB(spherePos, bbmin, bbmax) || 
            PointAABBDistance(spherePos, bbmin, bbmax) <= radius;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool RayBBox(Ray ray, float3 bbmin, float3 bbmax, out float2 distances)
    {
        // A direction component within 1e-5 of zero is treated as parallel to that slab instead of
        // being divided by.
        const float e = 1e-5f;

        var lmin = float.NegativeInfinity;
        var lmax = float.PositiveInfinity;

        if (abs(ray.direction.x) > e)
        {
            // Entry and exit distances for the x slab. min and max order them when the direction
            // is negative, and the running lmin and lmax keep the latest entry and the earliest
            // exit.
            var minx = (bbmin.x - ray.origin.x) / ray.direction.x;
            var maxx = (bbmax.x - ray.origin.x) / ray.direction.x;

            lmin = max(lmin, min(minx, maxx));
            lmax = min(lmax, max(minx, maxx));
        }
        else if (ray.origin.x < bbmin.x || ray.origin.x > bbmax.x)
        {
            // Parallel to the slab and outside it means no hit; -infinity makes the final lmax >=
            // lmin test fail.
            lmax = float.NegativeInfinity;
        }

        if (abs(ray.direction.y) > e)
        {
            var miny = (bbmin.y - ray.origin.y) / ray.direction.y;
            var maxy = (bbmax.y - ray.origin.y) / ray.direction.y;

            lmin = max(lmin, min(miny, maxy));
            lmax = min(lmax, max(miny, maxy));
        }
        else if (ray.origin.y < bbmin.y || ray.origin.y > bbmax.y)
        {
            lmax = float.NegativeInfinity;
        }

        if (abs(ray.direction.z) > e)
        {
            var minz = (bbmin.z - ray.origin.z) / ray.direction.z;
            var maxz = (bbmax.z - ray.origin.z) / ray.direction.z;

            lmin = max(lmin, min(minz, maxz));
            lmax = min(lmax, max(minz, maxz));
        }
        else if (ray.origin.z < bbmin.z || ray.origin.z > bbmax.z)
        {
            lmax = float.NegativeInfinity;
        }

        // lmin is negative when the origin is inside the box. A box wholly behind the origin still
        // returns true, with both distances negative.
        distances = float2(lmin, lmax);
        return lmax >= lmin;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool RayTriangle(Ray ray, Triangle triangle, out float2 uv)
    {
        const float e = 1e-5f;

        // det is the triple product of the ray direction and the two edges; near zero means the
        // ray runs parallel to the triangle's plane.
        var AB = triangle.b - triangle.a;
        var AC = triangle.c - triangle.a;

        var pVec = cross(ray.direction, AC);
        var det = dot(AB, pVec);

        if (abs(det) < e)
        {
            uv = Unity.Mathematics.float2.zero;
            return false;
        }

        var invDet = 1.0f / det;
        var tVec = (float3)ray.origin - triangle.a;
        // uv.x is the barycentric weight toward b and must lie in [0,1].
        uv.x = dot(tVec, pVec) * invDet;

        if (uv.x < 0.0f || uv.x > 1.0f)
        {
            uv = Unity.Mathematics.float2.zero;
            return false;
        }

        var qVec = cross(tVec, AB);
        // uv.y is the weight toward c; u + v above 1 means the crossing lies past edge bc.
        uv.y = dot(ray.direction, qVec) * invDet;
        if (uv.y < 0.0f || uv.x + uv.y > 1.0f)
        {
            uv = Unity.Mathematics.float2.zero;
            return false;
        }

        // No distance along the ray is checked, so a triangle behind the ray origin also returns
        // true.
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float3 ClosestPointTriangle(float3 point, Triangle triangle)
    {
        // Tests regions in order (vertex a, vertex b, edge ab, vertex c, edge ac, edge bc, then
        // the face), and each early return gives the nearest feature.
        var ab = triangle.b - triangle.a;
        var ac = triangle.c - triangle.a;
        var ap = point - triangle.a;

        var d1 = dot(ab, ap);
        var d2 = dot(ac, ap);
        var closestPoint = triangle.a;

        // Both dot products are non-positive, so the point lies behind a along both edges and a is
        // nearest.
        if (d1 <= 0 && d2 <= 0)
            return closestPoint;

        var bp = point - triangle.b;
        var d3 = dot(ab, bp);
        var d4 = dot(ac, bp);

        if (d3 >= 0 && d4 <= d3)
        {
            closestPoint = triangle.b;
            return closestPoint;
        }

        var vc = d1 * d4 - d3 * d2;
        if (vc <= 0 && d1 >= 0 && d3 <= 0)
        {
            // v is the fraction along ab: d1 = 1 and d3 = -1 give v = 0.5, the midpoint of ab.
            var v = d1 / (d1 - d3);
            closestPoint = triangle.a + v * ab;
            return closestPoint;
        }

        var cp = point - triangle.c;
        var d5 = dot(ab, cp);
        var d6 = dot(ac, cp);
        if (d6 >= 0 && d5 <= d6)
        {
            closestPoint = triangle.c;
            return closestPoint;
        }

        var vb = d5 * d2 - d1 * d6;
        if (vb <= 0 && d2 >= 0 && d6 <= 0)
        {
            var w = d2 / (d2 - d6);
            closestPoint = triangle.a + w * ac;
            return closestPoint;
        }

        var va = d3 * d6 - d5 * d4;
        if (va <= 0 && (d4 - d3) >= 0 && (d5 - d6) >= 0)
        {
            // w is the fraction along the edge from b to c.
            var w = (d4 - d3) / ((d4 - d3) + (d5 - d6));
            closestPoint = triangle.b + w * (triangle.c - triangle.b);
            return closestPoint;
        }

        // Inside the face region, v1 and w1 are the barycentric weights for b and c, taken from
        // the region values.
        var denom = 1 / (va + vb + vc);
        var v1 = vb * denom;
        var w1 = vc * denom;
        closestPoint = triangle.a + ab * v1 + ac * w1;

        return closestPoint;
    }
}
