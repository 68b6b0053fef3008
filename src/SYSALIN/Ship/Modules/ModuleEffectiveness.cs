using System;
using System.Collections.Generic;
using Gameplay.Utilities;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// How effective a module is (1 = fully). Each registered value follows it through its own
    /// mapping, set now and again whenever the effectiveness changes.
    /// </summary>
    public class ModuleEffectiveness
    {
        public float _value = 1f;
        public readonly List<(ModifiableFloat target, Func<float, float> map)> _registered =
            new List<(ModifiableFloat target, Func<float, float> map)>();

        public float Value
        {
            get => _value;
            set
            {
                _value = value;
                foreach (var (target, map) in _registered)
                {
                    target.Value = map(value);
                }
            }
        }

        /// <summary>
        /// Makes target follow the effectiveness through map; a null target is made first.
        /// </summary>
        public void RegisterModifiable(ref ModifiableFloat target, Func<float, float> map)
        {
            target ??= new ModifiableFloat();
            _registered.Add((target, map));
            target.Value = map(_value);
        }
    }
}
