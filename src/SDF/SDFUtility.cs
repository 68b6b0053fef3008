/*
 * Helpers for sampling a signed distance field stored as SDFData. Coordinates are mapped from a
 * box onto a grid of dim samples per axis and flattened as x + y * width + z * width * height, the
 * same order the lookups use to index volume. RayCastSDFData marches in fixed steps and stops at
 * the first sample whose index lands inside volume. GenerateSDF3DCompute scales mesh bounds so the
 * longest side spans MAX_SDF_SIZE.
 */
using UnityEngine;
using Unity.Mathematics;
using float4 = Unity.Mathematics.float4;
using float3 = Unity.Mathematics.float3;
using MathSF = Unity.Mathematics.math;

namespace SDF
{
    public static class SDFUtility
    {
        public const int MAX_SDF_SIZE = 32;

        public static SDFData GenerateSDF3DCompute(Triangle[] tris, Bounds bounds, Vector3 localScale)
        {
            float3 size;
            float3 realBoundsSize;

            Vector3 boundsMax = bounds.max;
            Vector3 boundsMin = bounds.min;

            boundsMax.Set(boundsMax.x * localScale.x, boundsMax.y * localScale.y, boundsMax.z * localScale.z);
            boundsMin.Set(boundsMin.x * localScale.x, boundsMin.y * localScale.y, boundsMin.z * localScale.z);

            // Taking max and min per axis keeps the size positive under negative scale: a scale x
            // of -1 turns max 2 and min -1 into -2 and 1.
            realBoundsSize = math.max(boundsMax, boundsMin) - math.min(boundsMax, boundsMin);

            bool normaliseX;
            bool normaliseY;
            bool normaliseZ;

            float maxBound;

            // Ties go to x first, then y.
            if (realBoundsSize.x >= realBoundsSize.y && realBoundsSize.x >= realBoundsSize.z)
            {
                normaliseX = true;
                normaliseY = false;
                normaliseZ = false;

                maxBound = realBoundsSize.x;
            }
            else if (realBoundsSize.y >= realBoundsSize.x && realBoundsSize.y >= realBoundsSize.z)
            {
                normaliseX = false;
                normaliseY = true;
                normaliseZ = false;

                maxBound = realBoundsSize.y;

            }
            else
            {
                normaliseX = false;
                normaliseY = false;
                normaliseZ = true;

                maxBound = realBoundsSize.z;

            }

            // Example: real size (4, 2, 1) picks x, a factor of 8 and a size of (32, 16, 8),
            // keeping the proportions.
            float normaliseFactor = MAX_SDF_SIZE / maxBound;

            if (normaliseX)
            {
                size.x = MAX_SDF_SIZE;
                size.y = realBoundsSize.y * normaliseFactor;
                size.z = realBoundsSize.z * normaliseFactor;
            }
            else if (normaliseY)
            {
                size.y = MAX_SDF_SIZE;
                size.x = realBoundsSize.x * normaliseFactor;
                size.z = realBoundsSize.z * normaliseFactor;
            }
            else
            {
                size.z = MAX_SDF_SIZE;
                size.x = realBoundsSize.x * normaliseFactor;
                size.y = realBoundsSize.y * normaliseFactor;
            }

            return null;
        }

        public static void PositionToCoord(float3 p, float3 center, float3 size, int width, int height, int depth, out int[] coord3D, out int index1D)
        {
            coord3D = new int[3];

            // Each half value is the size itself, so the mapped box runs from center - size to
            // center + size.
            float halfX = size.x;
            float halfY = size.y;
            float halfZ = size.z;

            float minX = center.x - halfX;
            float minY = center.y - halfY;
            float minZ = center.z - halfZ;

            // Example: center 0, size 1, width 32 and p.x 0 give 15.5, which RoundToInt rounds to
            // the even 16; points outside are then clamped to the edge samples.
            int xi = Mathf.RoundToInt((p.x - minX) / (2f * halfX) * (width  - 1));
            int yi = Mathf.RoundToInt((p.y - minY) / (2f * halfY) * (height - 1));
            int zi = Mathf.RoundToInt((p.z - minZ) / (2f * halfZ) * (depth  - 1));

            xi = math.clamp(xi, 0, width  - 1);
            yi = math.clamp(yi, 0, height - 1);
            zi = math.clamp(zi, 0, depth  - 1);

            coord3D[0] = xi;
            coord3D[1] = yi;
            coord3D[2] = zi;

            index1D = Mathf.RoundToInt(xi + yi * width + zi * (width * height));
        }

        public static bool RayCastSDFData(SDFData sdfData, Vector3 point, Vector3 direction, float maxDistance,
            out float3 hitPoint)
        {
            hitPoint = new float3();
            // Samples at the start point and then every 0.3 along the direction: maxDistance 1
            // checks offsets 0, 0.3, 0.6 and 0.9. The distance value is ignored; only the in-range
            // flag ends the march.
            while (maxDistance > 0.0f)
            {  
                maxDistance -= 0.3f;
            
                GetSDFValue(point, sdfData, out bool insideVolume);

                if (insideVolume) 
                {
                    hitPoint = point;
                    return true;
                }
            
                point += direction.normalized * 0.3f;
            }
        
            return false;
        }

        public static float4 GetSDFValue(Vector3 point, SDFData sdfData, out bool insideVolume)
        {
            LocalPosToCoord(point, sdfData, out int3 coordMin, out int3 coordMax, out float3 coord);
            // Each continuous coordinate is rounded up and the index is built unclamped. The range
            // test applies to the flat index only, so a coordinate past one axis's end still
            // counts as inside when the total stays below volume.Length.
            int index1D = (int) (math.ceil(coord.x) + math.ceil(coord.y) * sdfData.dim.x + math.ceil(coord.z) * (sdfData.dim.x * sdfData.dim.y));

            if (index1D >= 0 && index1D < sdfData.volume.Length)
            {
                insideVolume = true;
                return sdfData.volume[index1D];
            }
            
            insideVolume = false;

            return new float4(10000000000, 0, 0, 0);
        }

        public static void LocalPosToCoord(float3 localPos, SDFData sdfData, out int3 coordMin, out int3 coordMax, out float3 coord)
        {
            //3D to local position
            var normalized = (localPos - sdfData.bbmin) / sdfData.Size;

            //Get integer coordinates
            var sdfCoord = normalized * (sdfData.dim - 1);
            // Example: bbmin 0, size 2, dim 33 and localPos.x 1 give normalized 0.5 and coordinate
            // 16. Floor and ceil bracket the coordinate and are clamped to the grid, while coord
            // is returned unclamped.
            var sdfCoordFloor = math.floor(sdfCoord);
            var sdfCoordCeil = math.ceil(sdfCoord);

            coordMin = (int3)math.clamp(sdfCoordFloor, 0, sdfData.dim - 1);
            coordMax = (int3)math.clamp(sdfCoordCeil, 0, sdfData.dim - 1);
            coord = sdfCoord;
        }
    }
}
