/*
 * Builds sorted type lists for inspector pickers by reflecting over the assembly that holds
 * MenuCondition. Each method keeps the concrete public subtypes of one base type: Condition,
 * Action or PlayerGoalCondition. It drops types marked with any of four attributes and orders the
 * rest by simple name.
 */
namespace Client.Utils
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Code.Utilities.Attributes;
    using JetBrains.Annotations;
    using Sirenix.OdinInspector;
    using Client.Utils.Menu;

    public static class TypeHelper
    {
        /// <summary>
        /// The LINQ query is deferred, so every enumeration of the result scans the assembly's
        /// types again.
        /// </summary>
        [UsedImplicitly]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<System.Type> GetConditionTypes()
        {
            // Type.IsPublic is true only for top-level public types, so nested public subclasses
            // are left out. Inherited attributes also count, because IsDefined is called with
            // inherit set to true.
            return typeof(MenuCondition).Assembly.GetTypes()
              .Where(t => typeof(Condition).IsAssignableFrom(t) && t != typeof(Condition) && t.IsPublic) 
              .Where(t => t.IsAbstract == false
                          && t.IsDefined(typeof(PublicAttribute), true) == false
                          && t.IsDefined(typeof(HideReferenceObjectPickerAttribute), true) == false
                          && t.IsDefined(typeof(HideInSearchWindowAttribute), true) == false
                          && t.IsDefined(typeof(System.ObsoleteAttribute), true) == false)
              .OrderBy(x => x.Name);
        }

        [UsedImplicitly]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<System.Type> GetActionTypes()
        {
            // Applies the same filter as GetConditionTypes, with Action as the base type.
            return typeof(MenuCondition).Assembly.GetTypes()
              .Where(t => typeof(Action).IsAssignableFrom(t) && t != typeof(Action) && t.IsPublic) 
              .Where(t => t.IsAbstract == false
                          && t.IsDefined(typeof(PublicAttribute), true) == false
                          && t.IsDefined(typeof(HideReferenceObjectPickerAttribute), true) == false
                          && t.IsDefined(typeof(HideInSearchWindowAttribute), true) == false
                          && t.IsDefined(typeof(System.ObsoleteAttribute), true) == false)
              .OrderBy(x => x.Name);
        }

        [UsedImplicitly]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<System.Type> GetPlayerGoalTypes()
        {
            // Applies the same filter again, rooted at PlayerGoal.Condition.PlayerGoalCondition.
            // Only the base type differs between the three methods, so any filter change has to be
            // made in all three.
            return typeof(MenuCondition).Assembly.GetTypes()
              .Where(t => typeof(PlayerGoal.Condition.PlayerGoalCondition).IsAssignableFrom(t) && t != typeof(PlayerGoal.Condition.PlayerGoalCondition) && t.IsPublic) 
              .Where(t => t.IsAbstract == false
                          && t.IsDefined(typeof(PublicAttribute), true) == false
                          && t.IsDefined(typeof(HideReferenceObjectPickerAttribute), true) == false
                          && t.IsDefined(typeof(HideInSearchWindowAttribute), true) == false
                          && t.IsDefined(typeof(System.ObsoleteAttribute), true) == false)
              .OrderBy(x => x.Name);
        }
    }
}
