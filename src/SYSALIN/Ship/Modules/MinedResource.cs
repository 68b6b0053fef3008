using System;
using UnityEngine;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// A resource left in space by breaking a carryable down: its data entry (material and mass)
    /// and the elements it was given.
    /// </summary>
    public class MinedResource : MonoBehaviour
    {
        public MinedResourceEntry DataEntry = new MinedResourceEntry();

        public ushort[] Elements = Array.Empty<ushort>();

        public void Initialize(ushort[] elements)
        {
            Elements = elements ?? Array.Empty<ushort>();
        }
    }

    /// <summary>
    /// The data of a mined resource: the material it is made of.
    /// </summary>
    [Serializable]
    public class MinedResourceEntry
    {
        public ResourceMaterial _Material = new ResourceMaterial();
    }

    /// <summary>
    /// A resource material: its mass in grams.
    /// </summary>
    [Serializable]
    public class ResourceMaterial
    {
        public double _Mass;
    }
}
