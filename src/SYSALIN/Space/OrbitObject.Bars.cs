using System;
using UnityEngine.UIElements;

namespace SYSALIN.Space
{
    /// <summary>
    /// The object's hit points as values a HUD bar can follow: the maximum and the current fill,
    /// each sending a change event when it moves.
    /// </summary>
    public partial class OrbitObject
    {
        private BarValue _maxBar;
        private BarValue _barFillValue;

        /// <summary>
        /// The most hit points the object can have, kept up to date with its stat.
        /// </summary>
        public BarValue MaxBar
        {
            get
            {
                if (_maxBar == null)
                {
                    _maxBar = new BarValue(MaxHitPointsValue);
                    MaxHitPoints.OnValueChanged.AddListener(() => _maxBar.value = MaxHitPointsValue);
                }
                return _maxBar;
            }
        }

        /// <summary>
        /// The hit points the object has now, kept up to date as they change.
        /// </summary>
        public BarValue BarFillValue
        {
            get
            {
                if (_barFillValue == null)
                {
                    _barFillValue = new BarValue(HitPoints);
                    HitPointsChanged += (previous, current) => _barFillValue.value = current;
                }
                return _barFillValue;
            }
        }

        /// <summary>
        /// A number that tells its listeners when it changes.
        /// </summary>
        public sealed class BarValue : CallbackEventHandler, INotifyValueChanged<float>
        {
            private float _value;

            public BarValue(float initial)
            {
                _value = initial;
            }

            public float value
            {
                get => _value;
                set
                {
                    if (_value.Equals(value)) return;
                    float previous = _value;
                    _value = value;
                    using (var evt = ChangeEvent<float>.GetPooled(previous, value))
                    {
                        evt.target = this;
                        SendEvent(evt);
                    }
                }
            }

            public void SetValueWithoutNotify(float newValue)
            {
                _value = newValue;
            }
        }
    }
}
