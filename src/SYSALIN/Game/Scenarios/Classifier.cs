/*
 * Links scenario conditions to actions. Activate sets active, subscribes to the trigger condition
 * and the optional deactivation condition, and starts them. Each true trigger while active marks
 * hasBeenInvoked and invokes the actions with the supplied ClassifierContext. A true deactivation
 * condition, or DeactivateUponCompletion after the actions run, calls Deactivate(true), which
 * clears active, unsubscribes, and stops the conditions and the actions. ClassifierContext is a
 * dictionary keyed by ClassifierContextParameter that carries the triggering player, orbit object
 * and sector to the actions.
 */
using SYSALIN.Client.Utils;
using SYSALIN.Game.Scenarios.Actions;
using SYSALIN.Game.Scenarios.Conditions;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Objects;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using SYSALIN.Space;
using DG.Tweening;
using Newtonsoft.Json;
using ResourceAssets;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Gameplay.Tags;
using SYSALIN.Client.Player;
using SYSALIN.Ship;

namespace SYSALIN.Game.Scenarios
{
    [System.Serializable]
    public partial class Classifier : IQuestLogic
    {
        [HideInInspector]
        public string Id;
        [HideInInspector]
        public ClassifierData ClassifierOwner;

        // Properties
        public bool startActive;
        /// <summary>
        /// When true, OnTriggerConditionChanged calls Deactivate(true) right after running the
        /// actions, so the actions run at most once per activation.
        /// </summary>
        public bool DeactivateUponCompletion;
        public bool DeactivateWithObjective;

        #region Editor Fields

        [SerializeReference]
        public AbstractScenarioClassifierCondition TriggerCondition;
        [SerializeReference]
        public AbstractScenarioClassifierCondition DeactivationCondition;
        [SerializeReference]
        public AbstractScenarioClassifierAction[] Actions;

        #endregion

        /// <summary>
        /// The set trigger and deactivation conditions, in that order.
        /// </summary>
        public IEnumerable<AbstractScenarioClassifierCondition> ConditionsToCheck =>
            new[] { TriggerCondition, DeactivationCondition }.Where(c => c != null);

        /// <summary>
        /// Null entries of Actions are dropped, and a null array yields an empty sequence.
        /// </summary>
        public IEnumerable<AbstractScenarioClassifierAction> ActionsToCheck =>
            (Actions ?? Array.Empty<AbstractScenarioClassifierAction>()).Where(a => a != null);

        public bool active;
        public bool hasBeenInvoked;

        #region Properties

        /// <summary>
        /// IsActive and HasBeenInvoked wrap the public active and hasBeenInvoked fields, so writes
        /// through either path change the same state.
        /// </summary>
        public bool IsActive { get { return active; } set { active = value; } }
        public bool HasBeenInvoked { get { return hasBeenInvoked; } set { hasBeenInvoked = value; } }
        public IScenario ScenarioOwner { get; set; }

        public ClassifierData Owner => ClassifierOwner;

        /// <summary>
        /// The owning asset's name, or the Id for a classifier without one.
        /// </summary>
        public string name => ClassifierOwner != null ? ClassifierOwner.name : Id;

        #endregion

        public string ActionsText
        {
            // The count includes null entries, while descriptions are joined with no separator and
            // repeats are removed. Example: three actions, one null and two describing themselves
            // as "X", give "(3) X".
            [MethodImpl(MethodImplOptions.NoInlining)] get => (Actions == null || Actions.Length <= 0) ? "(No Actions)" : $"({Actions.Length}) {string.Join("", Actions.Where(x => x != null).Select(x => x.GetDescription()).Distinct())}";
        }

        #region ICG

        /// <summary>
        /// Creates a copy of the classifier. Conditions and actions are shared with the original instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Classifier Copy()
        {
            // The new instance leaves ClassifierOwner and ScenarioOwner unset.
            Classifier classifier = new Classifier();
            classifier.Id = this.Id;
            classifier.IsActive = this.IsActive;
            classifier.HasBeenInvoked = this.HasBeenInvoked;
            classifier.startActive = this.startActive;
            classifier.DeactivateUponCompletion = this.DeactivateUponCompletion;
            classifier.DeactivateWithObjective = this.DeactivateWithObjective;
            classifier.TriggerCondition = this.TriggerCondition;
            classifier.DeactivationCondition = this.DeactivationCondition;
            if (Actions != null)
            {
                // The actions array is new, so replacing an entry in the copy leaves the
                // original's array unchanged, though the action objects are the same.
                classifier.Actions = new AbstractScenarioClassifierAction[Actions.Length];
                Array.Copy(Actions, classifier.Actions, Actions.Length);
            }
            else
            {
                classifier.Actions = null;
            }

            return classifier;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PassiveUpdate(bool active, bool used)
        {
            // Only the flags are set here; no condition is subscribed or started. Because Activate
            // returns early when active is already true, a classifier marked active here will not
            // start its conditions through Activate.
            this.active = active;
            this.hasBeenInvoked = used;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Activate()
        {
            // Listens to the trigger (and the deactivation condition, when set) and starts them;
            // a second call while active does nothing.
            if (active)
                return;

            // Set before the conditions start, so that a trigger raised synchronously during
            // TriggerCondition.Activate passes the active check in OnTriggerConditionChanged.
            active = true;
            if (TriggerCondition != null)
            {
                // Subscribing before Activate lets a change raised while the condition starts
                // reach the handler.
                TriggerCondition.OnConditionChanged += OnTriggerConditionChanged;
                TriggerCondition.Activate();
            }

            if (DeactivationCondition != null)
            {
                DeactivationCondition.OnConditionChanged += OnDeactivationConditionChanged;
                DeactivationCondition.Activate();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate()
        {
            Deactivate(true);
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ThrowIfInvalid<T>(T t, string name, Func<T, bool> f, string customError = null)
        {
            if (!f(t))
                throw new Exception($"{name} is not valid! Error: {customError}");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ThrowIfInvalid<T>(T t, string name)
        {
            // This overload uses IsNotNull, so for value types the default value also fails, for
            // example an int of 0.
            ThrowIfInvalid(t, name, IsNotNull);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // Builds a ClassifierData carrying only the name "Classifier: " plus Id and formats
            // that with JsonPretty; no other field of this classifier appears.
            return new ClassifierData()
            {
                name = $"Classifier: {Id}",

            }.JsonPretty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Validate()
        {
            // An empty Id passes because only null is rejected; DeactivationCondition is optional
            // and is not checked.
            ThrowIfInvalid(Id, nameof(Classifier.Id));
            ThrowIfInvalid(TriggerCondition, nameof(Classifier.TriggerCondition));
            // Example: Actions of { a, null } fails because of the null entry, and so does an
            // empty array.
            ThrowIfInvalid(Actions, nameof(Classifier.Actions), (x) => x != null && x.Length > 0 && x.All(y => y != null), "At least 1 action must be defined");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Deactivate(bool gracefulShutdown)
        {
            // Returns early when already inactive, so a second call, such as one from both the
            // deactivation condition and DeactivateUponCompletion, shuts things down only once.
            if (!active)
                return;

            active = false;
            if (TriggerCondition != null)
            {
                // Unsubscribing before the condition's own Deactivate keeps any change it raises
                // while stopping from reaching this classifier.
                TriggerCondition.OnConditionChanged -= OnTriggerConditionChanged;
                TriggerCondition.Deactivate(gracefulShutdown);
            }

            if (DeactivationCondition != null)
            {
                DeactivationCondition.OnConditionChanged -= OnDeactivationConditionChanged;
                DeactivationCondition.Deactivate(gracefulShutdown);
            }

            if (Actions != null)
            {
                // Null action entries are skipped.
                foreach (var action in Actions)
                    action?.Deactivate(gracefulShutdown);
            }
        }

        /// <summary>
        /// Switches target on or off, as SetClassifierStatus asks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetActive(Classifier target, bool active, ClassifierContext context)
        {
            // This acts on target, not on this instance, and context is unused. Turning off always
            // uses a graceful shutdown.
            if (active)
                target.Activate();
            else
                target.Deactivate(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNotNull<T>(T arg)
        {
            return !EqualityComparer<T>.Default.Equals(arg, default(T));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDeactivationConditionChanged(AbstractScenarioClassifierCondition abstractScenarioClassifierCondition, bool value, ClassifierContext context)
        {
            // Only a true value matters; a false change leaves the classifier running.
            if (value)
                Deactivate(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTriggerConditionChanged(AbstractScenarioClassifierCondition abstractScenarioClassifierCondition, bool value, ClassifierContext context)
        {
            // Actions run each time the trigger turns true while the classifier is active; with
            // DeactivateUponCompletion they run once and the classifier switches itself off.
            if (!value || !active)
                return;

            // Set before the actions run, so it stays true even if an action throws.
            hasBeenInvoked = true;
            if (Actions != null)
            {
                foreach (var action in Actions)
                    action?.Invoke(context ?? new ClassifierContext());
            }

            if (DeactivateUponCompletion)
                Deactivate(true);
        }

        /// <summary>
        /// Keys of ClassifierContext. ClassifierHelper.GetTriggerPosition reads ImpulseState as a
        /// Quaternion and TriggeringOrbitObjectObjectPosition as a Vector3.
        /// </summary>
        [Serializable]
        public enum ClassifierContextParameter
        {
            Game,
            TriggeringPlayer,
            TriggeringOrbitObject,
            ContextSector,
            TriggeringOrbitObjectObjectGuid,
            TriggeringOrbitObjectObjectPosition,
            ImpulseState
        }

        public partial class ClassifierContext : Dictionary<ClassifierContextParameter, System.Object>
        {
            public ClassifierContext()
            {
            }

            /// <summary>
            /// A context for a condition of a classifier: the triggering player, orbit object and
            /// sector are kept under their parameters, with the ids that ScenarioStateSynchronizer sends.
            /// </summary>
            public ClassifierContext(string classifierDataId, string conditionId, SYSALIN.Game.Player.Player triggerPlayer, IOrbitObject orbitObject, GameSessionSector sector)
            {
                // The ids are plain properties, not dictionary entries, while OrbitObjectGUID and
                // OrbitObjectPosition are stored under their parameters. With every argument
                // non-null the dictionary ends with five entries.
                ClassifierDataId = classifierDataId;
                ConditionId = conditionId;
                if (triggerPlayer != null)
                {
                    Set(ClassifierContextParameter.TriggeringPlayer, triggerPlayer);
                    PlayerId = triggerPlayer.ViewID;
                }

                if (orbitObject != null)
                {
                    Set(ClassifierContextParameter.TriggeringOrbitObject, orbitObject);
                    OrbitObjectId = orbitObject.ViewID;
                    OrbitObjectGUID = orbitObject.ContainerGuid;
                    OrbitObjectPosition = orbitObject.Position;
                }

                if (sector != null)
                {
                    Set(ClassifierContextParameter.ContextSector, sector);
                    SectorId = sector.Index;
                }
            }

            /// <summary>
            /// The scenario being played.
            /// </summary>
            public ScenarioSession session => ScenarioSession.Current;

            /// <summary>
            /// The game being played.
            /// </summary>
            public ClientGame game => ClientGame.Current;

            public string ClassifierDataId { get; set; }
            public string ConditionId { get; set; }
            public int PlayerId { get; set; }
            public int OrbitObjectId { get; set; }
            public GUIDUnion OrbitObjectGUID
            {
                // Returns default when the entry is missing or holds another type.
                get => TryGetValue(ClassifierContextParameter.TriggeringOrbitObjectObjectGuid, out var v) && v is GUIDUnion g ? g : default;
                set => this[ClassifierContextParameter.TriggeringOrbitObjectObjectGuid] = value;
            }
            public Vector3 OrbitObjectPosition
            {
                get => TryGetValue(ClassifierContextParameter.TriggeringOrbitObjectObjectPosition, out var v) && v is Vector3 p ? p : default;
                set => this[ClassifierContextParameter.TriggeringOrbitObjectObjectPosition] = value;
            }
            public int SectorId { get; set; }

            /// <summary>
            /// Null when no sector was stored or the value is not a GameSessionSector.
            /// </summary>
            public GameSessionSector CurrentSector => TryGetValue(ClassifierContextParameter.ContextSector, out var v) ? v as GameSessionSector : null;

            /// <summary>
            /// The triggering orbit object, or else the triggering player.
            /// </summary>
            public UnityEngine.Object RelevantObject
            {
                get
                {
                    // An orbit object that is not a UnityEngine.Object is passed over in favour of
                    // the player.
                    if (TryGetValue(ClassifierContextParameter.TriggeringOrbitObject, out var o) && o is UnityEngine.Object orbitObject)
                        return orbitObject;
                    return TryGetValue(ClassifierContextParameter.TriggeringPlayer, out var p) ? p as UnityEngine.Object : null;
                }
            }

            /// <summary>
            /// Null unless RelevantObject is a Component.
            /// </summary>
            public GameObject Trigger => (RelevantObject as Component)?.gameObject;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public T Get<T>(ClassifierContextParameter key)
            {
                // Throws when key is missing or the stored value cannot be cast to T.
                return (T)this[key];
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void Set<T>(ClassifierContextParameter key, T value)
            {
                this[key] = value;
            }
        }
    }
}
