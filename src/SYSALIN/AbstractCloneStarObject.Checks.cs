using System;
using System.Collections.Generic;
using UnityEngine;

namespace SYSALIN
{
    /// <summary>
    /// The checks an object's archetype sets for the missions that name it, and the values it
    /// saves for them.
    /// </summary>
    public abstract partial class AbstractCloneStarObject
    {
        /// <summary>
        /// Each check is given the missions' saved values, the player's session values and the
        /// arguments (such as the mission); true when it passes.
        /// </summary>
        [NonSerialized] public List<Func<object, object, object[], bool>> checks = new List<Func<object, object, object[], bool>>();

        /// <summary>
        /// True when the checks pass: all of them, or (without requireAll) any one; an object
        /// without checks passes. With logFailures every failing check is logged.
        /// </summary>
        public bool CheckList(object actions, object sessionData, object[] args = null, bool logFailures = false, bool requireAll = true)
        {
            if (checks == null || checks.Count == 0)
                return true;

            bool anyPassed = false;
            bool allPassed = true;
            for (int i = 0; i < checks.Count; i++)
            {
                bool passed = checks[i] == null || checks[i](actions, sessionData, args);
                if (!passed && logFailures)
                    Debug.Log($"{name}: check {i} failed");
                anyPassed |= passed;
                allPassed &= passed;
            }
            return requireAll ? allPassed : anyPassed;
        }

        /// <summary>
        /// Saves the value under the key in the given store of values.
        /// </summary>
        public void SetSessionData(object store, string key, string value)
        {
            if (store is IDictionary<string, string> values)
                values[key] = value;
        }
    }
}
