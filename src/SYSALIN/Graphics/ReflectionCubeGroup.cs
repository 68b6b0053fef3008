/*
 * Pairs a LightEvent with lists of reflection cube ids and cubemaps, serialized for editing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using SYSALIN.Client.Ship;
using SYSALIN.Client.Ship.Hull;
using SYSALIN.Space;
using SYSALIN.Utils;

namespace SYSALIN.Graphics
{
    [Serializable]
    public class ReflectionCubeGroup
    {
        public LightEvent lightEvent;
        public List<UUID> reflectionCubes;
        public List<Cubemap> cubemaps;
    }
}
