using UnityEngine;
using UnityEngine.Rendering;
using Unity.Jobs;
using Unity.Mathematics;

namespace SDF {
    /// <summary>
    /// Holds a box from bbmin to bbmax and a grid of dim samples over it; volume is indexed x
    /// first, then y, then z.
    /// </summary>
    [System.Serializable]
    public class SDFData
    {
        public float3 bbmin;	  // min position in local space
        public float3 bbmax;
        public int3 dim;        // resolution
        public float4[] volume; // resolution 3D dimension SDF and its vector
        public float3 Size { get { return bbmax - bbmin; } }
        public float3 Center { get { return (bbmin + bbmax) * .5f; } }

        /// <summary>
        /// The box corners as homogeneous points (w = 1), ready to be multiplied by a matrix.
        /// </summary>
        public struct SDFBounds
        {
            public Vector4 Min;
            public Vector4 Max;
        }

        public SDFBounds Bounds => new SDFBounds
        {
            Min = new Vector4(bbmin.x, bbmin.y, bbmin.z, 1f),
            Max = new Vector4(bbmax.x, bbmax.y, bbmax.z, 1f)
        };

        /// <summary>
        /// The signed distance (w of the nearest sample) at a local point; points outside the box
        /// read the nearest border sample.
        /// </summary>
        public float GetValue(Vector3 localPoint)
        {
            if (volume == null || volume.Length == 0 || dim.x <= 0 || dim.y <= 0 || dim.z <= 0)
            {
                return float.MaxValue;
            }

            float3 size = Size;
            int Cell(float p, float min, float extent, int count)
            {
                float t = extent > 0f ? (p - min) / extent : 0f;
                int i = (int)Mathf.Round(t * (count - 1));
                return Mathf.Clamp(i, 0, count - 1);
            }

            int x = Cell(localPoint.x, bbmin.x, size.x, dim.x);
            int y = Cell(localPoint.y, bbmin.y, size.y, dim.y);
            int z = Cell(localPoint.z, bbmin.z, size.z, dim.z);
            int index = x + dim.x * (y + dim.y * z);
            return index < volume.Length ? volume[index].w : float.MaxValue;
        }
    }
}
