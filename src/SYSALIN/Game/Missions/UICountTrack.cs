using UnityEngine;

namespace SYSALIN.Game.Missions
{
    /// <summary>
    /// The mission's on-screen counter: a count toward a goal (up, or down), a label and a timer
    /// text.
    /// </summary>
    public class UICountTrack : MonoBehaviour
    {
        /// <summary>
        /// The counter's object, shown or hidden as a whole.
        /// </summary>
        public GameObject UIGO;

        public bool CountDown;
        public bool showTimer;

        public int count;
        public int goal;
        public string text;
        public string timerText;

        public void Awake()
        {
            if (UIGO == null)
                UIGO = gameObject;
        }

        public void SetCounter(int current, int target)
        {
            count = current;
            goal = target;
        }

        public void SetText(string label)
        {
            text = label;
        }

        public void SetTimer(string time)
        {
            timerText = time;
        }
    }
}
