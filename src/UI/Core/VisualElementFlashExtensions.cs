using System.Threading.Tasks;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Flashes a colour class on an element through the element's scheduler, so the flash runs with
    /// the frame loop and the caller can await its end.
    /// </summary>
    public static class VisualElementFlashExtensions
    {
        public const int FLASH_COUNT = 3;
        public const long FLASH_STEP_MS = 100;

        /// <summary>
        /// Puts the class on and takes it off FLASH_COUNT times, FLASH_STEP_MS apart. With keepClass
        /// the class stays on after the last flash; otherwise the element ends without it.
        /// </summary>
        public static Task FlashColor(this VisualElement element, string className, bool keepClass)
        {
            var done = new TaskCompletionSource<bool>();
            if (element == null || string.IsNullOrEmpty(className))
            {
                done.SetResult(true);
                return done.Task;
            }

            int steps = FLASH_COUNT * 2;
            int step = 0;
            element.AddToClassList(className);
            IVisualElementScheduledItem item = null;
            item = element.schedule.Execute(() =>
            {
                step++;
                bool on = step % 2 == 0;
                if (step >= steps)
                {
                    on = keepClass;
                }

                element.EnableInClassList(className, on);
                if (step >= steps)
                {
                    item.Pause();
                    done.TrySetResult(true);
                }
            }).Every(FLASH_STEP_MS).StartingIn(FLASH_STEP_MS);
            return done.Task;
        }
    }
}
