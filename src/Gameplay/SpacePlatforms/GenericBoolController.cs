/*
 * Drives an output bool from a list of observed bools: once the list is non-empty, each referenced
 * bool gets EvaluateAndInvoke as a subscriber, and every change recomputes the output and pushes
 * it with SetBoolState.
 */
using System;
using SYSALIN.Client.Ship;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    public class GenericBoolController : MonoBehaviour {
        public ObservedBool[] ObservedBools;

        public LogicalOperator Operator;

        public ChangeResponsiveBool Output;

        public bool _initialized = false;

        /// <summary>
        /// The Button attribute also lets Awake be run from the Odin inspector; an Output is
        /// created only when none is assigned.
        /// </summary>
        [Button]
        public virtual void Awake() {
            if (Output == null) {
                Output = new ChangeResponsiveBool {
                    Name = "Generic Bool Output: " + name,
                    Value = false
                };
            }
            CheckDynamicInitialization();
        }

        public void Start() {
            // Renames Output after Awake, including one assigned in the inspector.
            Output.Name = "Generic Bool Output: " + name;
        }

        public void CheckDynamicInitialization() {
            // Subscribes at most once; an empty array leaves it uninitialized so a later call can
            // retry.
            if (_initialized) return;
            if (ObservedBools.Length == 0) return;
            InitializeObservedBools();
            _initialized = true;
        }

        public virtual void InitializeObservedBools() {
            foreach (var ob in ObservedBools) {
                ob.BoolReference.Ref().Subscribe(EvaluateAndInvoke);
            }
        }

        public void EvaluateAndInvoke(bool a) {
            CheckDynamicInitialization();
            Output.SetBoolState(EvaluateBools());
        }
        
        
        public bool EvaluateBools() {
            bool a = true;
            foreach (var ob in ObservedBools) {
                if (!ob.Invert) {
                    a = Operator.Eval(a, ob.BoolReference.Ref().value);
                } else {
                    a = Operator.Eval(a, !ob.BoolReference.Ref().value);
                }
            }

            // The returned value reads only the first one or two observed bools: OR and XOR with a
            // single entry return that entry as is, and any other operator takes the AND of the
            // first two, so that arm needs two entries. Example: XOR with values true and true
            // gives false. An empty array throws here.
            return Operator switch {
                LogicalOperator.OR when ObservedBools.Length < 2 => ObservedBools[0].BoolReference.Ref().value,
                LogicalOperator.OR => ObservedBools[0].BoolReference.Ref().value ||
                                      ObservedBools[1].BoolReference.Ref().value,
                LogicalOperator.XOR when ObservedBools.Length < 2 => ObservedBools[0].BoolReference.Ref().value,
                LogicalOperator.XOR => ObservedBools[0].BoolReference.Ref().value !=
                                       ObservedBools[1].BoolReference.Ref().value,
                _ => ObservedBools[0].BoolReference.Ref().value && ObservedBools[1].BoolReference.Ref().value
            };
        }
    }
}
