using System;
using UnityEngine.Events;
using UnityEngine.UIElements;

namespace SYSALIN.Client.Quests.SectorTwists
{
    /// <summary>
    /// An element made from its layout asset on a later frame: GetOrCreateAsync hands back the
    /// event that gets the element once it is there (made once, then the same element).
    /// </summary>
    [Serializable]
    public class AsyncVisualElement
    {
        public VisualTreeAsset asset;

        [NonSerialized]
        public VisualElement element;

        private readonly UnityEvent<VisualElement> _onReady = new UnityEvent<VisualElement>();

        public UnityEvent<VisualElement> GetOrCreateAsync()
        {
            CoroutineHelper.DelayedForFrames(() =>
            {
                if (element == null)
                {
                    element = asset != null ? asset.CloneTree() : new VisualElement();
                }
                _onReady.Invoke(element);
            }, 1);
            return _onReady;
        }
    }
}
