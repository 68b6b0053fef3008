/*
 * Holds an Animation component reference that can be assigned in the Inspector.
 */
using UnityEngine;

namespace SYSALIN.Server.Game.Loot
{
    public class AnimationControl : MonoBehaviour
    {
        [SerializeField]
        public Animation Animation;
    }
}
