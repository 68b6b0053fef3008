using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace UI
{
    /// <summary>
    /// Time-based call helpers for the menus.
    /// </summary>
    public static class TimerHelpers
    {
        /// <summary>
        /// What a debounced call is about: calls about the same thing collapse into one.
        /// </summary>
        public enum DebounceMaterial
        {
            MatchmakingRoomsUpdate,
        }

        private static readonly Dictionary<DebounceMaterial, CancellationTokenSource> Pending = new Dictionary<DebounceMaterial, CancellationTokenSource>();

        /// <summary>
        /// Runs the callback once the delay has passed with no newer call about the same material;
        /// a newer call cancels the waiting one.
        /// </summary>
        public static async Task DebounceTime(Action callback, DebounceMaterial material, TimeSpan callbackDelay)
        {
            var source = new CancellationTokenSource();
            if (Pending.TryGetValue(material, out var previous))
            {
                previous.Cancel();
            }

            Pending[material] = source;
            try
            {
                await Task.Delay(callbackDelay, source.Token);
            }
            catch (TaskCanceledException)
            {
                return;
            }

            if (Pending.TryGetValue(material, out var current) && current == source)
            {
                Pending.Remove(material);
            }

            callback?.Invoke();
        }
    }

    /// <summary>
    /// Wiring helpers for menu controls.
    /// </summary>
    public static class UIHelpers
    {
        /// <summary>
        /// A click on the button plays the sound, then runs the callback; it takes the place of the
        /// button's earlier callback.
        /// </summary>
        public static void SetButtonCallback(UnityEngine.UIElements.Button button, Action callback, FMODUnity.EventReference sound)
        {
            if (button == null)
            {
                return;
            }

            button.clickable = new UnityEngine.UIElements.Clickable(() =>
            {
                FMODUnity.RuntimeManager.PlayOneShot(sound);
                callback?.Invoke();
            });
        }
    }
}
