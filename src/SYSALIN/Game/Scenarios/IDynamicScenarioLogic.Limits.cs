using System.Runtime.CompilerServices;

namespace SYSALIN.Game.Scenarios
{
    public partial interface IDynamicScenarioLogic
    {
        /// <summary>
        /// How many loaded instances of this kind of logic a scenario allows (before its content
        /// multiplier); no limit unless the logic sets one.
        /// </summary>
        int MaxInstances => int.MaxValue;

        /// <summary>
        /// The reference of the scenario the logic was loaded for; null before it is loaded.
        /// </summary>
        string RuntimeScenarioReferenceString => DynamicScenarioLogicReferences.Get(this);

        /// <summary>
        /// Keeps the reference of the scenario the logic is loaded for.
        /// </summary>
        void SetRuntimeScenarioReferenceString(string reference) => DynamicScenarioLogicReferences.Set(this, reference);
    }

    /// <summary>
    /// The scenario references of loaded dynamic logic, kept beside the logic objects.
    /// </summary>
    public static class DynamicScenarioLogicReferences
    {
        private static readonly ConditionalWeakTable<IDynamicScenarioLogic, string> References = new ConditionalWeakTable<IDynamicScenarioLogic, string>();

        public static string Get(IDynamicScenarioLogic logic)
        {
            return logic != null && References.TryGetValue(logic, out var reference) ? reference : null;
        }

        public static void Set(IDynamicScenarioLogic logic, string reference)
        {
            if (logic == null)
            {
                return;
            }
            References.Remove(logic);
            if (reference != null)
            {
                References.Add(logic, reference);
            }
        }
    }
}
