/*
 * Switches a configured list of GameObjects on or off, either all at once or one by index. Other
 * code, UnityEvents or the component's context menu can trigger it.
 */
namespace Client.Utils
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    public class PropagateObjectEnabler : MonoBehaviour
    {
        [SerializeField]
        public List<GameObject> targetObjects = new List<GameObject>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Enable Targets")]
        public void EnableTargets()
        {
            // A null or destroyed entry throws and stops the loop, leaving the later targets
            // unchanged.
            foreach(var targetObject in this.targetObjects)
            {
                targetObject.SetActive(true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ContextMenu("Disable Targets")]
        public void DisableTargets()
        {
            foreach(var targetObject in this.targetObjects)
            {
                targetObject.SetActive(false);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableSpecificTarget(int index)
        {
            // Indexes straight into the list, so an index outside 0 to Count-1 throws
            // ArgumentOutOfRangeException.
            this.targetObjects[index].SetActive(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisableSpecificTarget(int index)
        {
            this.targetObjects[index].SetActive(false);
        }
    }
}
