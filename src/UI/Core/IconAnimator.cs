using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    /// <summary>
    /// Plays an animated icon on an element by stepping its background image through the frames
    /// on the element's scheduler, looping until disposed.
    /// </summary>
    public class IconAnimator : IDisposable
    {
        public readonly VisualElement Target;
        public readonly IReadOnlyList<Sprite> Frames;
        public int CurrentFrame;
        public IVisualElementScheduledItem _scheduled;

        public IconAnimator(VisualElement target, IReadOnlyList<Sprite> frames, long frameMs)
        {
            Target = target;
            Frames = frames;
            if (Frames == null || Frames.Count == 0)
                return;
            Target.style.backgroundImage = new StyleBackground(Frames[0]);
            _scheduled = Target.schedule.Execute(NextFrame).Every(frameMs);
        }

        public void NextFrame()
        {
            CurrentFrame = (CurrentFrame + 1) % Frames.Count;
            Target.style.backgroundImage = new StyleBackground(Frames[CurrentFrame]);
        }

        public void Dispose()
        {
            _scheduled?.Pause();
            _scheduled = null;
        }
    }
}
