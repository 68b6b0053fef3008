/*
 * Base for a Min/Max pair. L is the concrete subclass, so Clone returns it typed, and subclasses
 * supply validation and picking with or without a given random source.
 */
using System;
using Code.Utilities.Attributes;
using UnityEngine;

namespace Utilities.Data
{
    [LabelledBoxGroup]
    public abstract class Range<T,L> where L:Range<T,L>
    {
        public T Min;
        public T Max;

        public abstract void Validate();

        public abstract T Pick(System.Random random);
        public abstract T Pick();
        
        public abstract L Clone();

        public override string ToString() => $"[min: {Min} max: {Max}]";
    }
}
