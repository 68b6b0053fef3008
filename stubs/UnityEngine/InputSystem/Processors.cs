// Stand-in for the Input System package (UnityEngine.InputSystem.Processors): the built-in value processors, with real math.
using System;

namespace UnityEngine.InputSystem.Processors
{
    /// <summary>Negates a float.</summary>
    public class InvertProcessor : InputProcessor<float>
    {
        public override float Process(float value, InputControl control) => -value;
    }

    /// <summary>Multiplies a float by <see cref="factor"/>.</summary>
    public class ScaleProcessor : InputProcessor<float>
    {
        public float factor = 1f;

        public override float Process(float value, InputControl control) => value * factor;
    }

    /// <summary>Multiplies a vector per axis.</summary>
    public class ScaleVector2Processor : InputProcessor<Vector2>
    {
        public float x = 1f;
        public float y = 1f;

        public override Vector2 Process(Vector2 value, InputControl control) => new Vector2(value.x * x, value.y * y);
    }

    /// <summary>Clamps a float's magnitude into [min, max] and rescales it to [0, 1].</summary>
    public class AxisDeadzoneProcessor : InputProcessor<float>
    {
        public float min;
        public float max;

        public float minOrDefault => min > 0f ? min : InputSystem.settings.defaultDeadzoneMin;
        public float maxOrDefault => max > 0f ? max : InputSystem.settings.defaultDeadzoneMax;

        public override float Process(float value, InputControl control)
        {
            var absolute = Math.Abs(value);
            if (absolute < minOrDefault)
            {
                return 0f;
            }
            if (absolute > maxOrDefault)
            {
                return Math.Sign(value);
            }
            return Math.Sign(value) * ((absolute - minOrDefault) / (maxOrDefault - minOrDefault));
        }
    }

    /// <summary>The radial deadzone of a stick.</summary>
    public class StickDeadzoneProcessor : InputProcessor<Vector2>
    {
        public float min;
        public float max;

        public float minOrDefault => min > 0f ? min : InputSystem.settings.defaultDeadzoneMin;
        public float maxOrDefault => max > 0f ? max : InputSystem.settings.defaultDeadzoneMax;

        public override Vector2 Process(Vector2 value, InputControl control)
        {
            var magnitude = value.magnitude;
            if (magnitude < minOrDefault)
            {
                return new Vector2(0f, 0f);
            }
            var scaled = magnitude > maxOrDefault ? 1f : (magnitude - minOrDefault) / (maxOrDefault - minOrDefault);
            return new Vector2(value.x / magnitude * scaled, value.y / magnitude * scaled);
        }
    }
}
