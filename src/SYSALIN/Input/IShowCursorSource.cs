using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SYSALIN.Input
{
    /// <summary>
    /// Something that can ask for the mouse cursor to be shown. CursorUtility records each source's
    /// show requests and its show or hide state; a source that does not keep them itself gets them
    /// kept here, one set per source object.
    /// </summary>
    public interface IShowCursorSource
    {
        private static readonly ConditionalWeakTable<IShowCursorSource, CursorRequests> requests = new ConditionalWeakTable<IShowCursorSource, CursorRequests>();

        /// <summary>
        /// The show requests recorded for this source.
        /// </summary>
        HashSet<int> ShowRequests => requests.GetOrCreateValue(this).showRequests;

        bool Show
        {
            get => requests.GetOrCreateValue(this).show;
            set => requests.GetOrCreateValue(this).show = value;
        }

        bool Hide
        {
            get => requests.GetOrCreateValue(this).hide;
            set => requests.GetOrCreateValue(this).hide = value;
        }

        private sealed class CursorRequests
        {
            public readonly HashSet<int> showRequests = new HashSet<int>();
            public bool show;
            public bool hide;
        }
    }
}
