using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN.Objects
{
    /// <summary>
    /// The moving body of an orbit object, with the stat modifiers put on it: each stat keeps its
    /// modifiers by id, and each modifier records the connectors it came through.
    /// </summary>
    public class OrbitRigidbody : MonoBehaviour
    {
        /// <summary>
        /// One modifier amount and the kinds of connection it reached the body through.
        /// </summary>
        public class StatModifier
        {
            public float Value;
            public List<Type> Connectors = new List<Type>();

            public StatModifier AddConnector(Type connector)
            {
                if (connector != null && !Connectors.Contains(connector))
                    Connectors.Add(connector);
                return this;
            }
        }

        /// <summary>
        /// The modifiers of one stat by id; the total is their sum.
        /// </summary>
        public class Stat
        {
            public Dictionary<int, StatModifier> Modifiers = new Dictionary<int, StatModifier>();

            /// <summary>
            /// Sets the modifier under the id, replacing one already there.
            /// </summary>
            public StatModifier AddModifier(int id, float value)
            {
                var modifier = new StatModifier { Value = value };
                Modifiers[id] = modifier;
                return modifier;
            }

            public float Total
            {
                get
                {
                    float total = 0f;
                    foreach (var modifier in Modifiers.Values)
                        total += modifier.Value;
                    return total;
                }
            }
        }

        private readonly Dictionary<int, Stat> stats = new Dictionary<int, Stat>();

        public Vector3 Velocity
        {
            get
            {
                var body = GetComponent<Rigidbody>();
                return body != null ? body.velocity : Vector3.zero;
            }
        }

        public Stat GetStat(int key)
        {
            if (!stats.TryGetValue(key, out var stat))
            {
                stat = new Stat();
                stats[key] = stat;
            }

            return stat;
        }
    }
}
