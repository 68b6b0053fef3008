using UnityEngine;

namespace Gameplay.Power
{
    /// <summary>
    /// Maps an overload amount to the number of overload modifiers it calls for, and remembers
    /// that number from the last evaluation.
    /// </summary>
    [System.Serializable]
    public class OverloadCurve
    {
        public AnimationCurve Curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

        [System.NonSerialized]
        public int CurrentModifierCount;

        public float Evaluate(float overload)
        {
            float result = Curve != null ? Curve.Evaluate(overload) : overload;
            CurrentModifierCount = Mathf.Max(0, (int)result);
            return result;
        }
    }
}
