/*
 * Tracks requests to show the cursor on an IShowCursorSource. ShowCursor records the source's own
 * runtime type, by its hash code, in the source's ShowRequests set. It then flips the source's
 * Show and Hide flags and passes the change on to the input service's cursor visibility control
 * when one exists. Hiding reaches the control only once no request is left. PrintShowSources
 * writes the requests held by MouseCursor's cached virtual mouse to the Unity log.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

namespace SYSALIN.Input
{
    public static class CursorUtility
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int ShowCursorRequestCount(IShowCursorSource source)
        {
            // Any non-null source counts as one request and null as none, whatever ShowRequests
            // holds.
            if(source != null)
            {
                return 1;
            }
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowCursor(IShowCursorSource source, bool show)
        {
            if (source != null)
            {
                var sourceShowRequests = source.ShowRequests;
                if (show)
                {
                    // A request already recorded for this type makes the call a no-op, so repeated
                    // show calls set no flags and send nothing again.
                    if (!sourceShowRequests.Contains(source.GetType().GetHashCode()))
                    {
                        sourceShowRequests.Add(source.GetType().GetHashCode());
                        source.Show = true;
                        source.Hide = false;
                        InputService._instance?.CursorVisibilityControl?.ShowCursor(source, true);
                    }
                }
                else
                {
                    if (sourceShowRequests.Contains(source.GetType().GetHashCode()))
                    {
                        sourceShowRequests.Remove(source.GetType().GetHashCode());
                        // A removal hides the cursor only once the set is empty; while other
                        // requests remain, the flags and the cursor stay as they are.
                        if (sourceShowRequests.Count == 0)
                        {
                            source.Show = false;
                            source.Hide = true;
                            InputService._instance?.CursorVisibilityControl?.ShowCursor(source, false);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void PrintShowSources()
        {
            if(MouseCursor._virtualMouse is IShowCursorSource source)
            {
                string log = "";
                log += source.ShowRequests.Count;
                foreach (var request in source.ShowRequests)
                {
                    log += "Mouse Cursor request: " + request;
                }
                Debug.Log(log);
            }
        }
    }
}
