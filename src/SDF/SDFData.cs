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
    }
}
