using System.Collections.Generic;

namespace SYSALIN.Ship.Modules
{
    /// <summary>
    /// Amounts that go in pairs: a current value and the most it can reach.
    /// </summary>
    public static class Pairs
    {
        /// <summary>
        /// An amount of power: what is given now (Current) and the most that can be given (Max).
        /// </summary>
        public readonly struct Power
        {
            public static readonly Power ZERO = new Power(0f, 0f);

            public readonly float Current;
            public readonly float Max;

            public Power(float current, float max)
            {
                Current = current;
                Max = max;
            }

            public Power Multiply(float factor)
            {
                return new Power(Current * factor, Max * factor);
            }

            public static Power operator +(Power a, Power b)
            {
                return new Power(a.Current + b.Current, a.Max + b.Max);
            }

            public override string ToString() => $"{Current}/{Max}";
        }

        /// <summary>
        /// The power amounts of several parts, one per part.
        /// </summary>
        public class PowerList : List<Power>
        {
            public PowerList()
            {
            }

            public PowerList(IEnumerable<Power> amounts) : base(amounts)
            {
            }

            /// <summary>
            /// Each part's amount times <paramref name="factor"/>.
            /// </summary>
            public PowerList Multiply(float factor)
            {
                var result = new PowerList();
                foreach (Power amount in this)
                {
                    result.Add(amount.Multiply(factor));
                }
                return result;
            }

            /// <summary>
            /// The parts' amounts added together.
            /// </summary>
            public Power Accumulative()
            {
                Power total = Power.ZERO;
                foreach (Power amount in this)
                {
                    total += amount;
                }
                return total;
            }
        }
    }
}
