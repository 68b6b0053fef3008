/*
 * Skybox asset built from a list of cubemap layers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace VFX
{
    [CreateAssetMenu(menuName = "ScriptableObjects/Skybox Composition")]
    public class CubemapComposition : ScriptableObject
    {
        public List<CubemapLayer> layers;
    }
}
