/*
 * Scenario action that switches a set of classifiers on or off. It is configured through
 * ClassifierData assets, and LoadDynamicContent resolves their classifiers into the runtime list
 * once, by loading each asset's container against the scenario. Invoke calls SetActive on each
 * classifier in that list with the configured status. Validate logs an error when the list holds
 * more than one Owner type, ignoring ClassifierCustomized owners.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYSALIN.Utils;
using ResourceAssets;
using UnityEngine;

namespace SYSALIN.Game.Scenarios.Actions
{
    [Serializable]
    public partial class SetClassifierStatus : AbstractScenarioClassifierAction, IDynamicScenarioLogic
    {
        /// <summary>
        /// Serialized source of the classifiers; LoadDynamicContent reads it to build the runtime
        /// list.
        /// </summary>
        public ClassifierData[] ClassifierAssets;
        public ClassifierStatus Status;

        /// <summary>
        /// Runtime list, not serialized. Invoke acts on it, so it stays empty, and Invoke does
        /// nothing, until LoadDynamicContent fills it.
        /// </summary>
        [NonSerialized]
        public List<Classifier> classifiers = new();
        
        [Serializable]
        public enum ClassifierStatus
        {
            Active,
            Inactive
        }
        
        /// <summary>
        /// Keeps only each classifier's Owner data; the runtime list is not filled here.
        /// </summary>
        public SetClassifierStatus(ClassifierStatus status, List<Classifier> classifiers)
        {
            Status = status;
            ClassifierAssets = classifiers.Select(e => e.Owner).ToArray();
        }

        public override void Invoke(Classifier.ClassifierContext context)
        {
            foreach (var classifier in classifiers)
            {
                // Each classifier receives true when Status is Active and false otherwise,
                // together with the context.
                classifier.SetActive(GetActiveClassifier(classifier), Status == ClassifierStatus.Active,context);
            }
        }

        /// <summary>
        /// Returns its argument unchanged.
        /// </summary>
        public static Classifier GetActiveClassifier(Classifier classifier)
        {
            return classifier;
        }

        public override void Validate()
        {
            base.Validate();

            // Only lists with two or more entries are checked. Non-customized owners have to share
            // the runtime type of the first one. For example, owner types A, A, B log an error,
            // while A, Customized, A does not.
            if (classifiers is {Count: > 1})
            {
                var managedClassifiers = classifiers.Where(c => c.Owner is not ClassifierCustomized);
                using var e = managedClassifiers.GetEnumerator();
                Classifier first = null;

                // If every entry is customized, first stays null and the loop below never runs,
                // because MoveNext already returned false.
                if (e.MoveNext()) first = e.Current;
                
                bool hasMultipleOfDiffType = false;
                while (e.MoveNext())
                {
                    if (e.Current.Owner.GetType() != first.Owner.GetType())
                    {
                        hasMultipleOfDiffType = true;
                        break;
                    }
                }
                
                if (hasMultipleOfDiffType)
                {
                    Debug.LogError("Only supporting 1 classifier type per Action");
                }
            }
        }
        
        void IDynamicScenarioLogic.LoadDynamicContent(IScenario scenario)
        {
            // Loads at most once. It skips when the runtime list already holds classifiers or when
            // there are no assets. An asset whose container loads as null is skipped.
            if (classifiers is {Count: > 0} || ClassifierAssets is not {Length: > 0}) return;
            
            foreach (var classifierData in ClassifierAssets)
            {
                var container = classifierData.LoadContainer(scenario);
                if (container == null) continue;

                foreach (var cont in container.Classifiers)
                {
                    classifiers.Add(cont.Reference<Classifier>());
                }
            }
        }

        public override string GetDescription()
        {
            // Lists the names from the runtime list, so the list is empty before
            // LoadDynamicContent has run.
            return $"<b>Classifiers {Status}</b>: {string.Join(",", classifiers.Select(x => x.name))}";
        }
    }
}
