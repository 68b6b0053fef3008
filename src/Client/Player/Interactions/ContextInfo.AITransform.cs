using UnityEngine;

namespace Client.Player.Interactions
{
    public partial class ContextInfo
    {
        /// <summary>
        /// Where the AI stands for this context (set before a void jump).
        /// </summary>
        [System.NonSerialized]
        public Vector3 AITransformPosition;

        /// <summary>
        /// How the AI is turned for this context.
        /// </summary>
        [System.NonSerialized]
        public Quaternion AITransformRotation = Quaternion.identity;

        public void SetAITransform(Vector3 position, Quaternion rotation)
        {
            AITransformPosition = position;
            AITransformRotation = rotation;
        }
    }
}
