/*
 * Health bar drawn as a row of Pip segments, each worth pipCapacity points. SetMaxValue grows or
 * shrinks the row from a pool to ceil(max / capacity) pips. SetValue fills pips left to right,
 * with the last one partly filled. The UXML attributes pip-capacity, max-value and value each
 * default to 100 and are applied in that order, each one re-running the layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UIElements;
using UnityEngine;
using UnityEngine.Pool;

namespace UI.ObjectMarker
{
    public partial class SegmentedHealthBarVE : VisualElement
    {
        public class SegmentedUxmlTraits : VisualElement.UxmlTraits
        {
            public UxmlFloatAttributeDescription pipCapacity = new() { name = "pip-capacity", defaultValue = 100f };
            public UxmlFloatAttributeDescription maxValue = new() { name = "max-value", defaultValue = 100f };
            public UxmlFloatAttributeDescription value = new() { name = "value", defaultValue = 100f };
            public override System.Collections.Generic.IEnumerable<UxmlChildElementDescription> uxmlChildElementsDescription
            {
                get
                {
                    yield return new UxmlChildElementDescription(typeof(Pip));
                }
            }

            public override void Init(VisualElement ve, IUxmlAttributes bag, CreationContext cc)
            {
                base.Init(ve, bag, cc);
                var d = ve as SegmentedHealthBarVE;
                // Setting pipCapacity first runs SetMaxValue with _maxValue still 0, which yields
                // zero pips; the next two assignments then build and fill the real row.
                d.pipCapacity = pipCapacity.GetValueFromBag(bag, cc);
                d.maxValue = maxValue.GetValueFromBag(bag, cc);
                d.value = value.GetValueFromBag(bag, cc);
            }
        }

        public const string SEGMENTED_BAR_PIP = "pip";
        public const int MAX_PIPS = 20;
        public float _pipCapacity;
        public float _value;
        public float _maxValue;

        public ObjectPool<Pip> pipPool;
        public List<Pip> activePips;

        public float pipHealthPoints;

        public float pipCapacity
        {
            get => _pipCapacity;
            set
            {
                _pipCapacity = value;
                SetMaxValue(_maxValue);
            }
        }

        public float maxValue
        {
            get => _maxValue;
            set => SetMaxValue(value);
        }

        public float value
        {
            get => _value;
            set => SetValue(value);
        }

        /// <summary>
        /// Example: max 250 with capacity 100 gives ceil(2.5) = 3 pips. Surplus pips go back to the
        /// pool from the end, missing ones are taken from it and appended, and then the current
        /// value is redrawn.
        /// </summary>
        public void SetMaxValue(float max)
        {
            _maxValue = max;
            int pipLength = Mathf.CeilToInt(_maxValue / _pipCapacity);
            int pipCount = activePips.Count;

            while (pipCount > pipLength)
            {
                var pip = activePips[pipCount - 1];
                ClearPip(pip);
                pipCount--;
            }

            while (pipCount < pipLength)
            {
                // Pools a pip
                var pip = pipPool.Get();
                Add(pip);
                activePips.Add(pip);
                pipCount++;
            }

            SetValue(_value);
        }

        public void SetValue(float points)
        {
            _value = points;

            // Number of pips the value reaches, capped at the row length. Example: value 230,
            // capacity 100 and 3 pips give 3, so pips 0 and 1 fill fully and pip 2 gets (230 −
            // 200) / 100 = 0.3. Pips beyond the count are emptied, and a value of 0 or less
            // empties them all.
            int pipLength = Mathf.Min(Mathf.CeilToInt(_value / _pipCapacity), activePips.Count);
            int pipCount = activePips.Count;

            for (int i = 0; i < pipLength - 1; i++)
            {
                var pip = activePips[i];
                pip.SetFill(1f);
            }

            // Sets the last pip that's not active
            int pipIndex = pipLength - 1;
            if (pipIndex >= 0)
            {
                float lastPipHealthPoints = points - pipIndex * _pipCapacity;
                float lastPipFillRatio = lastPipHealthPoints / _pipCapacity;

                var pip = activePips[pipIndex];
                pip.SetFill(lastPipFillRatio);
            }

            for (int i = Mathf.Max(pipLength, 0); i < pipCount; i++)
            {
                activePips[i].SetFill(0f);
            }
        }

        /// <summary>
        /// Resets the fill to full before release so a reused pip starts full; the pool's release
        /// action hides it.
        /// </summary>
        public void ClearPip(Pip pip)
        {
            Remove(pip);
            activePips.Remove(pip);
            pip.SetFill(1f);
            pipPool.Release(pip);
        }

        /// <summary>
        /// The pool creates pips named pip, shows them on Get and hides them on Release. The list
        /// starts with room for MAX_PIPS but can grow past it.
        /// </summary>
        public SegmentedHealthBarVE()
        {
            pipPool = new ObjectPool<Pip>(
                () => new Pip() { name = SEGMENTED_BAR_PIP },
                ShowPip,
                HidePip
            );

            activePips = new List<Pip>(MAX_PIPS);
        }


        public void ShowPip(Pip x) => x.style.display = DisplayStyle.Flex;
        public void HidePip(Pip x) => x.style.display = DisplayStyle.None;
    }
}
