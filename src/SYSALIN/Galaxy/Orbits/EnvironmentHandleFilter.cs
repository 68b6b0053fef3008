/*
 * Lets a scene object carry the EnvironmentHandle it belongs to. Until one is assigned, it holds
 * the shared EnvironmentHandle.Null rather than a null reference.
 */
using System.Runtime.CompilerServices;
using SYSALIN.Client.Utils;
using UnityEngine;
using UnityEngine.Rendering.HighDefinition;

namespace SYSALIN.Galaxy.Orbits
{
    public class EnvironmentHandleFilter : MonoBehaviour
    {
        public EnvironmentHandle _handle = EnvironmentHandle.Null;
        public EnvironmentHandle Handle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _handle; 

            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _handle = value;
        }
    }
}
