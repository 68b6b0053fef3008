/*
 * Each frame, passes Time.deltaTime to every effect in the static effectUpdates list.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;

namespace SYSALIN.Client
{
    public class EffectUpdater : MonoBehaviour
    {
        /// <summary>
        /// The list is static, so every EffectUpdater iterates the same list. Changing it during
        /// the foreach would throw.
        /// </summary>
        public static List<IEffectUpdate> effectUpdates = new List<IEffectUpdate>();


        public void Update()
        {
            foreach(var effectUpdate in effectUpdates)
            {
                effectUpdate.UpdateEffect(Time.deltaTime);
            }
        }
    }
}
