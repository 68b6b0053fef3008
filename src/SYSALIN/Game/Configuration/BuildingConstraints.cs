/*
 * Serializable build rules for a building: integer width, height and depth, and flags for whether
 * it may be deconstructed and whether only one instance may exist. FormerlySerializedAs keeps
 * values saved under the old lower-case field names. Default builds a fresh 1-by-1-by-1 instance
 * on every access.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

namespace SYSALIN.Game.Configuration
{
    [Serializable]
    public partial class BuildingConstraints
    {
        [FormerlySerializedAs("width")] public int Width;
        [FormerlySerializedAs("height")] public int Height;
        [FormerlySerializedAs("depth")] public int Depth;
        [FormerlySerializedAs("allowDeconstruction")] public bool AllowDeconstruction;
        [FormerlySerializedAs("allowOnlySingleInstance")] public bool AllowOnlySingleInstance;

        public static BuildingConstraints Default => new()
        {
            Width = 1,
            Height = 1,
            Depth = 1,
            AllowDeconstruction = false,
            AllowOnlySingleInstance = false
        };

        public override string ToString()
        {
            return $"Width: {Width}, Height: {Height}, Depth: {Depth}, AllowDeconstruction: {AllowDeconstruction}, AllowOnlySingleInstance: {AllowOnlySingleInstance}";
        }
    }
}
