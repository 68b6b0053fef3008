using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// Keeps the names of the animator parameters that are synchronised over the network for the
    /// object it sits on.
    /// </summary>
    public class AnimatorSync : MonoBehaviour
    {
        public readonly List<string> NetParams = new List<string>();

        public void AddNetParams(params string[] parameterNames)
        {
            foreach (var parameterName in parameterNames)
            {
                if (!NetParams.Contains(parameterName))
                {
                    NetParams.Add(parameterName);
                }
            }
        }
    }
}
