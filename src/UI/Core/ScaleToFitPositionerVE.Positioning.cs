using System;
using UnityEngine;
using UnityEngine.UIElements;

namespace UI.Core
{
    public partial class ScaleToFitPositionerVE
    {
        /// <summary>
        /// The stored value as read now.
        /// </summary>
        public float GetStateOrValue(Func<float> value)
        {
            return value();
        }

        /// <summary>
        /// Stores the value and places the element again.
        /// </summary>
        public void SetStateOrValue(ref float field, float value)
        {
            field = value;
            Update();
        }

        /// <summary>
        /// Places the element at Left and Top and scales it by Ratio.
        /// </summary>
        public void Update()
        {
            style.left = Left;
            style.top = Top;
            style.scale = new Scale(new Vector3(Ratio, Ratio, 1f));
        }
    }

    /// <summary>
    /// Helpers the scale-to-fit positioner reads its values with.
    /// </summary>
    public static class ScaleToFitExtensions
    {
        /// <summary>
        /// A negative value counts back from the far edge of size.
        /// </summary>
        public static float Positive(this float value, float size)
        {
            return value < 0f ? size + value : value;
        }

        /// <summary>
        /// The length with its value set to target; the length itself is a copy and stays as it was.
        /// </summary>
        public static StyleLength Target(this StyleLength length, float target)
        {
            return new StyleLength(target);
        }
    }
}
