using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.Cryptic
{
    /// <summary>
    /// Key-combo mini-game: the player presses the keys of the combo in order; a wrong key fails the
    /// attempt and starts the combo over, the last right key succeeds.
    /// </summary>
    public class CrypticKeyCombo : CrypticCore
    {
        [SerializeField] public List<AbilityInputAction> combo = new List<AbilityInputAction>();

        /// <summary>
        /// Index in the combo of the key expected next.
        /// </summary>
        public int currentIndex;

        public bool _beingPlayed;

        /// <summary>
        /// Raised when a key press moved the combo on or sent it back to its start.
        /// </summary>
        public Action OnInputChanged;

        public override void StartCrypticGameplay(Action callback)
        {
            base.StartCrypticGameplay(callback);
            currentIndex = 0;
            _beingPlayed = true;
        }

        public override void StopCrypticGameplay()
        {
            _beingPlayed = false;
            base.StopCrypticGameplay();
        }

        /// <summary>
        /// Only key presses count; releases and holds are ignored.
        /// </summary>
        public override void OnAbilityInput(AbilityInputData inputData)
        {
            if (!_beingPlayed || combo.Count == 0 || inputData.inputActionType != AbilityInputActionType.Down)
                return;

            if (inputData.inputAction != combo[currentIndex])
            {
                currentIndex = 0;
                OnInputChanged?.Invoke();
                Fail();
                return;
            }

            PlayCorrectInputSound();
            currentIndex++;
            OnInputChanged?.Invoke();
            if (currentIndex >= combo.Count)
            {
                _beingPlayed = false;
                Success();
            }
        }
    }
}
