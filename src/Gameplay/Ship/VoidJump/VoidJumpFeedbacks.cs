/*
 * Each Play method raises the static FeedbackPlayed event with one Feedback value, and nothing
 * happens when no one has subscribed. Listeners tell the moments apart by that value, so a new
 * moment needs both an enum value and a Play method that raises it.
 */
using System;

namespace Gameplay.Ship.VoidJump
{
    /// <summary>
    /// The feedback moments of a void jump; lights, sound and screen effects listen for them.
    /// </summary>
    public static class VoidJumpFeedbacks
    {
        public enum Feedback
        {
            Engage,
            PrepareForFarJump,
            StartUnstableJump,
            BeginUnstableJumpComplete
        }

        public static event Action<Feedback> FeedbackPlayed;

        public static void PlayVoidJumpEngageFeedback()
        {
            FeedbackPlayed?.Invoke(Feedback.Engage);
        }

        public static void PlayVoidJumpPrepareForFarJumpFeedback()
        {
            FeedbackPlayed?.Invoke(Feedback.PrepareForFarJump);
        }

        public static void PlayVoidJumpStartUnstableJumpFeedback()
        {
            FeedbackPlayed?.Invoke(Feedback.StartUnstableJump);
        }

        public static void PlayVoidJumpBeginUnstableJumpCompleteFeedback()
        {
            FeedbackPlayed?.Invoke(Feedback.BeginUnstableJumpComplete);
        }
    }
}
