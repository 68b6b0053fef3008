using UnityEngine;

namespace SYSALIN.Rewards
{
    public partial class RewardItemLootBoxAnimator
    {
        public static readonly int AnimationIdParameter = Animator.StringToHash("AnimationId");

        /// <summary>
        /// Plays the opening variant animationId (season or other pool, duplicate or new item).
        /// finishCallback runs when it has opened.
        /// </summary>
        public void PlayAnimation(int animationId)
        {
            animator?.SetFloat("Speed", 1);
            animator?.SetInteger(AnimationIdParameter, animationId);
            animator?.SetTrigger(RevealId);
        }

        /// <summary>
        /// How far the opening has played, from 0 to 1; 1 without an animator.
        /// </summary>
        public float Progress => animator == null ? 1f : Mathf.Clamp01(animator.GetCurrentAnimatorStateInfo(0).normalizedTime);
    }
}
