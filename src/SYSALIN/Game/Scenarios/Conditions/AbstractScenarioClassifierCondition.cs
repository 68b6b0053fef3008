using System;
using System.Runtime.CompilerServices;
using SYSALIN.Network;
using UnityEngine;

// ReSharper disable InconsistentNaming
// ReSharper disable ConditionIsAlwaysTrueOrFalse

namespace SYSALIN.Game.Scenarios.Conditions
{
    /// <summary>
    /// Base for every scenario condition. A condition keeps IsTrue and reports each change through
    /// OnConditionChanged so owners such as ConditionArithmetic can re-evaluate.
    /// </summary>
    [Serializable]
    public abstract partial class AbstractScenarioClassifierCondition : IClassifierLogic
    {
        /// <summary>
        /// Subscriptions added with AddWithUnsub land here; Clear in Deactivate removes them.
        /// Handlers attached with plain += are not tracked here and need their own removal.
        /// </summary>
        public readonly AutoUnsubscribeCollection listeners = new AutoUnsubscribeCollection();

        [HideInInspector]
        public ClassifierData classifierOwner;

        [HideInInspector]
        public string classifierId;

        // determines if the condition is met or not
        // the rule is that the condition should be met ONLY if the condition is TRUE 
        public bool IsTrue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Writing it sets IsTrue and tells the classifier, with a context that names this condition.
        /// </summary>
        public bool IsTriggered
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => IsTrue;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => SetValue(value, classifierOwner != null ? BuildContext(this) : new Classifier.ClassifierContext());
        }

        /// <summary>
        /// Checks the condition's own predicate for the context: whether it holds now.
        /// </summary>
        public virtual bool CheckCondition(object context)
        {
            return IsTrue;
        }

        public string ClassifierId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => classifierId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => classifierId = value;
        }

        /// <summary>
        /// If a condition has a specific activation state, it can be defined here
        /// This allows for the gameplay code to run when entering the specified state instead of on LocalMyPlayerSet
        /// </summary>
        public virtual Type LocalActivationGameState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        /// <summary>
        /// If a condition should deactivate only when leaving a state, it can be defined here
        /// </summary>
        public virtual Type LocalDeactivationGameState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        /// <summary>
        /// Returns true if the current local state is where this condition activates
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLocalActivationState(GameLoopStateMachine.IState gameState)
        {
            // A null state counts as a match, so passing null activates any condition that
            // declares an activation state. Conditions with no declared state never match.
            return LocalActivationGameState != null && (gameState == null || gameState.GetType() == LocalActivationGameState);
        }

        /// <summary>
        /// Returns true if the current local state is where this condition deactivates
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLocalDeactivationState(GameLoopStateMachine.IState gameState)
        {
            return LocalDeactivationGameState != null && (gameState == null || gameState.GetType() == LocalDeactivationGameState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryLocalActivate(GameLoopStateMachine.IState gameState)
        {
            // Activate runs only in the matching state; the return value tells the caller whether
            // the state matched, even though the check is repeated.
            if (IsLocalActivationState(gameState))
                Activate();

            return IsLocalActivationState(gameState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Deactivate(bool gracefulShutdown)
        {
            // The base only clears tracked listeners. Overrides that skip base.Deactivate must
            // clear their own subscriptions.
            listeners.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryLocalDeactivate(GameLoopStateMachine.IState gameState)
        {
            if (IsLocalDeactivationState(gameState))
                Deactivate(true);

            return IsLocalDeactivationState(gameState);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetAndValidate()
        {
            // Clearing before Deactivate matters for overrides that do not call the base
            // Deactivate, which would otherwise leave tracked listeners attached.
            listeners.Clear();
            Deactivate(true);
            // override and use this to only reset specific variables on re-validation for quicker loading (e.g. quest in progress)
            Validate();
        }

        public abstract void Activate();
        public virtual void Validate()
        {
        }

        public event Action<AbstractScenarioClassifierCondition, bool, Classifier.ClassifierContext> OnConditionChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Classifier.ClassifierContext BuildContext(AbstractScenarioClassifierCondition cond, SYSALIN.Game.Player.Player triggerPlayer = null, SYSALIN.Game.SpaceObjects.IOrbitObject orbitObject = null, GameSessionSector sector = null)
        {
            // Needs classifierOwner to be set; a condition built outside a classifier throws here.
            return new Classifier.ClassifierContext(cond.classifierOwner.classifierId, cond.ClassifierId, triggerPlayer, orbitObject, sector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetValue(bool value, Classifier.ClassifierContext context)
        {
            // IsTrue is written before the event fires, so handlers reading IsTrue on any
            // condition see the new value. The event fires even when the value did not change.
            IsTrue = value;
            // Copy the delegate so a handler that unsubscribes during the call does not null the
            // field mid-check.
            var onConditionChanged = OnConditionChanged;
            if (onConditionChanged != null) onConditionChanged(this, value, context);
        }

        /// <summary>
        /// Throws an exception if a value is null (or passes a specific check), so we can easily when new content is released
        /// that this condition is not set up correctly
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ThrowIfInvalid<T>(T t, string name, Func<T, bool> f, string customError = null)
        {
            // The debug name is set before the check so it also labels listeners when validation
            // passes. It needs classifierOwner.scenarioOwner to be set.
            if (listeners != null)
                listeners.DebugNameOverride = name + " Condition in Scenario " + classifierOwner.scenarioOwner.Asset.name + " Classifier " + classifierOwner.classifierId;

            // f returns true for a valid value; returning false throws, using customError in place
            // of the default message when given.
            if (!f(t)) 
                throw new Exception(customError == null ? GetDescription() + " failed validation because " + name + " was not valid in the classifier!" : GetDescription() + " failed validation: " + customError);
        }

        /// <summary>
        /// Throws an exception if a value is null, so we can easily when new content is released
        /// that this condition is not set up correctly
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ThrowIfInvalid<T>(T t, string name)
        {
            if (listeners != null)
                listeners.DebugNameOverride = GetDescription() + " in Scenario " + classifierOwner.scenarioOwner.Asset.name + " Classifier " + classifierOwner.classifierId;

            // Only a null check; an empty string or default struct passes.
            if (t == null) 
                throw new Exception(GetDescription() + " failed validation because " + name + " was missing in the classifier!");
        }

        #region Editor Helpers

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetDescription()
        {
            return "None";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return $"{GetDescription()}-{ClassifierId}";
        }

        #endregion
    }
}
