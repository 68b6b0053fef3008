using Opsive.UltimateCharacterController.Character;
using UnityEngine;

namespace SYSALIN.Game.Player
{
    public partial class LocalPlayer
    {
        [SerializeField] public Emoter faceEmoter;
        [SerializeField] public Emoter bodyEmoter;

        /// <summary>
        /// When set, emoting drains the player's movement; the drain builds up over emotes played
        /// in quick succession and is reset once emoteDrainResetTime passes without one.
        /// </summary>
        [SerializeField] public bool isMovementAffectedByAP;
        [SerializeField] public float emoteDrainResetTime = 10f;
        public float emoteMovementDrain;
        public float lastEmoteCheckTime = float.MinValue;

        public UltimateCharacterLocomotion CharacterLocomotion => Locomotion;

        /// <summary>
        /// Clears the built-up movement drain when the last emote is longer ago than the reset
        /// time, and marks now as the last emote time.
        /// </summary>
        public void CheckForEmoteReset(float time)
        {
            if (time - lastEmoteCheckTime > emoteDrainResetTime)
                emoteMovementDrain = 0f;
            lastEmoteCheckTime = time;
        }

        public void UpdateMovementDrain(float amount)
        {
            emoteMovementDrain += amount;
        }
    }
}
