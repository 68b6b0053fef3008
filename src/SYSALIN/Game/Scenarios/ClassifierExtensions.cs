/*
 * Flattens a classifier's condition and action trees into lists. GetAllActions and
 * GetAllConditions pass each top-level entry to the recursive child iterators, which yield a node
 * and then, when it is a container, everything beneath each of its children in turn. The generic
 * overload filters that flattened action list by type. GetAllClassifierLogic instead joins only
 * the two top-level lists, conditions first.
 */
using System.Collections.Generic;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.Scenarios.Conditions;
using UnityEngine;
using UnityEngine.UI;

namespace SYSALIN.Game.Scenarios
{
   public static class ClassifierExtensions
   {
      /// <summary>
      /// Not recursive: actions or conditions nested inside containers are left out.
      /// </summary>
      public static List<IClassifierLogic> GetAllClassifierLogic(this Classifier classifier)
      {
         List<IClassifierLogic> classifierLogic = new List<IClassifierLogic>();

         classifierLogic.AddRange(classifier.ConditionsToCheck);
         classifierLogic.AddRange(classifier.ActionsToCheck);
         return classifierLogic;
      }

      public static List<AbstractScenarioClassifierAction> GetAllActions(this Classifier classifier)
      {
         List<AbstractScenarioClassifierAction> classifierActions = new List<AbstractScenarioClassifierAction>();

         foreach (AbstractScenarioClassifierAction action in classifier.ActionsToCheck)
         {
            classifierActions.AddRange(action.GetAllActionsInChildren());
         }

         return classifierActions;
      }

      /// <summary>
      /// Uses pattern matching, so subclasses of T are kept too, in the order of the flattened
      /// walk.
      /// </summary>
      public static List<T> GetAllActions<T>(this Classifier classifier) where T : AbstractScenarioClassifierAction
      {
         List<T> classifierActions = new List<T>();

         foreach (AbstractScenarioClassifierAction abstractAction in classifier.GetAllActions())
         {
            if (abstractAction is T action)
            {
               classifierActions.Add(action);
            }
         }

         return classifierActions;
      }

      public static List<AbstractScenarioClassifierCondition> GetAllConditions(this Classifier classifier)
      {
         List<AbstractScenarioClassifierCondition> classifierConditions = new List<AbstractScenarioClassifierCondition>();

         foreach (AbstractScenarioClassifierCondition condition in classifier.ConditionsToCheck)
         {
            classifierConditions.AddRange(condition.GetAllConditionsInChildren());
         }

         return classifierConditions;
      }



      /// <summary>
      /// Depth-first, parent before children: an action A holding B and C, where B holds D, yields
      /// A, B, D, C. Evaluation is lazy, and an action reachable through two containers is yielded
      /// twice.
      /// </summary>
      public static IEnumerable<AbstractScenarioClassifierAction> GetAllActionsInChildren(this AbstractScenarioClassifierAction classifierAction)
      {
         yield return classifierAction;

         if (classifierAction is IScenarioActionLogicContainer container)
         {
            foreach (AbstractScenarioClassifierAction abstractAction in container.ActionLogic)
            {
               foreach (AbstractScenarioClassifierAction action in abstractAction.GetAllActionsInChildren())
               {
                  yield return action;
               }
            }
         }
      }

      /// <summary>
      /// Same pre-order walk over conditions through IScenarioConditionLogicContainer.Conditions;
      /// the condition itself is yielded first even when it has no children.
      /// </summary>
      public static IEnumerable<AbstractScenarioClassifierCondition> GetAllConditionsInChildren(this AbstractScenarioClassifierCondition condition)
      {
         yield return condition;

         if (condition is IScenarioConditionLogicContainer container)
         {
            foreach (AbstractScenarioClassifierCondition abstractCondition in container.Conditions)
            {
               foreach (AbstractScenarioClassifierCondition conditionChild in abstractCondition.GetAllConditionsInChildren())
               {
                  yield return conditionChild;
               }
            }
         }
      }
   }
}
