using System;

namespace SYSALIN.Game.Missions
{
    public partial class WaitForTimerObject
    {
        private Action<float> _onProgressUpdated;

        /// <summary>
        /// The timer's progress, 0 at its start to 1 when it runs out, raised whenever
        /// ValueChanged reports the timer.
        /// </summary>
        public event Action<float> OnProgressUpdated
        {
            add
            {
                if (_onProgressUpdated == null)
                    ValueChanged += ReportProgress;
                _onProgressUpdated += value;
            }
            remove
            {
                _onProgressUpdated -= value;
                if (_onProgressUpdated == null)
                    ValueChanged -= ReportProgress;
            }
        }

        /// <summary>
        /// The share of the timer's duration that has run, 0..1; 0 without a timer.
        /// </summary>
        public float Progress
        {
            get
            {
                if (!TimerObject)
                    return 0f;
                float duration = TimerObject.GetDuration();
                return duration <= 0f ? 1f : System.Math.Max(0f, System.Math.Min(1f, 1f - TimerObject.TimeRemainingS / duration));
            }
        }

        private void ReportProgress(float _)
        {
            _onProgressUpdated?.Invoke(Progress);
        }
    }
}
