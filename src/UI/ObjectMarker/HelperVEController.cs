using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.ObjectMarker
{
    /// <summary>
    /// Helps marker elements: their world point with an offset, and the documents queued to be
    /// drawn.
    /// </summary>
    public class HelperVEController
    {
        public static readonly HelperVEController instance = new HelperVEController();

        public static HelperVEController Instance => instance;

        /// <summary>
        /// Documents waiting to be drawn, in the order they were queued; a document queued twice
        /// stands twice.
        /// </summary>
        public readonly List<UIDocument> RenderQueue = new List<UIDocument>();

        public Vector3 GetWorldPosition(Vector3 position, Vector3 offset)
        {
            return position + offset;
        }

        public void AddToRenderQueue(UIDocument document)
        {
            RenderQueue.Add(document);
        }
    }
}
