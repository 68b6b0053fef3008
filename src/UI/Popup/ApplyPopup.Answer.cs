using System;

namespace UI.Popup
{
    public partial class ApplyPopup
    {
        /// <summary>Raised after Apply answered a question from Setup.</summary>
        public Action onAcceptCallback;

        /// <summary>Raised after Discard answered a question from Setup.</summary>
        public Action onAlternativeCallback;

        private Action<bool> _answer;
        private bool _answerHooked;

        /// <summary>The wait, in milliseconds, asked for before the popup shows.</summary>
        public long openDelay;

        /// <summary>
        /// Asks about unsaved changes: Discard answers true, Apply answers false. With no changes
        /// the answer is true at once and the popup stays shut.
        /// </summary>
        public void Setup(bool hasChanges, Action<bool> answer, long delay = 0)
        {
            if (!hasChanges)
            {
                answer?.Invoke(true);
                return;
            }

            if (!_answerHooked)
            {
                OnApplied += AnswerApplied;
                OnDiscarded += AnswerDiscarded;
                _answerHooked = true;
            }

            _answer = answer;
            openDelay = delay;
            Open();
        }

        private void AnswerApplied()
        {
            var answer = _answer;
            _answer = null;
            answer?.Invoke(false);
            onAcceptCallback?.Invoke();
        }

        private void AnswerDiscarded()
        {
            var answer = _answer;
            _answer = null;
            answer?.Invoke(true);
            onAlternativeCallback?.Invoke();
        }
    }
}
