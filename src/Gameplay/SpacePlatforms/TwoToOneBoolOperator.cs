/*
 * Combines two input bools with AND, OR or XOR into an output bool and copies the output into one
 * referenced bool. Both inputs subscribe the same check while enabled, the output is written only
 * when the result changes, and the master client streams just the output to the others.
 */
using System;
using SYSALIN.Client.Ship;
using IngameDebugConsole;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

namespace Gameplay.SpacePlatforms {
    public class TwoToOneBoolOperator : Gameplay.SpacePlatforms.BoolOperator {
        public ChangeResponsiveBool InputA;
        public ChangeResponsiveBool InputB;

        [SerializeField]
        public BoolOperator Operator = BoolOperator.OR;

        /// <summary>
        /// Inside this class the name BoolOperator means this enum, as in the Operator field.
        /// </summary>
        public enum BoolOperator {
            AND,
            OR,
            XOR,
        }

        public ChangeResponsiveBool Output;

        public MemberReference<ChangeResponsiveBool> OutputControlledValue;

        public void Start() {
            // Copies the output once at start so the controlled value begins in step; later
            // changes arrive through UpdateControlledValue.
            OutputControlledValue.Ref().value = Output.value;
        }

        public void OnEnable() {
            InputA.Subscribe(CheckForOutputToggle);
            InputB.Subscribe(CheckForOutputToggle);
        }

        public void OnDisable() {
            InputA.Unread(CheckForOutputToggle);
            InputB.Unread(CheckForOutputToggle);
        }

        public void UpdateControlledValue(bool newValue) {
            OutputControlledValue.Ref().value = newValue;
        }
        
        public override ChangeResponsiveBool IndexToBool(byte index) {
            // 0 is the output, 1 and 2 the inputs; any other index gives null, which
            // RequestInputStateChange ignores.
            switch (index) {
                case 0: return Output;
                case 1: return InputA;
                case 2: return InputB;
            }
            return null;
        }

        public void CheckForOutputToggle(bool newVal) {
            Debug.LogFormat("Output toggle {0} - {1}", gameObject.name, newVal);
            // Any value that is not AND or XOR falls to the OR arm. Example: AND with A true and B
            // false gives false.
            var output = Operator switch {
                BoolOperator.AND => InputA.value && InputB.value,
                BoolOperator.XOR => InputA.value != InputB.value,
                _ => InputA.value || InputB.value
            };

            // The output and the controlled value are written only when the result differs from
            // the current output.
            if (output == Output.value) return;
            Output.SetBoolState(output);
            UpdateControlledValue(Output.value);
        }

        public bool ValidateInputChange(bool oldVal, bool newVal) {
            // AND and OR accept only when old and new are both false; XOR accepts when they are
            // equal. Example: XOR with old true and new true returns true.
            return Operator switch {
                BoolOperator.AND => !oldVal && !newVal,
                BoolOperator.OR => !oldVal && !newVal,
                BoolOperator.XOR => oldVal == newVal,
                _ => true
            };
        }

        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
            if (PhotonNetwork.IsMasterClient) {
                // Only the output is synced; the inputs are not sent.
                stream.SendNext(Output.value);
            } else {
                var lastOutput = (bool)stream.ReceiveNext();
                Output.SetBoolState(lastOutput);
            }
        }

        public override string ToString() {
            return gameObject.name + " " + Operator + "\n" + Output.value + InputA.value + InputB.value + "\n" + InputA.ChangeSub.GetInvocationList().Length + " " + InputB.ChangeSub.GetInvocationList().Length + " " + Output.ChangeSub.GetInvocationList().Length;
        }
    }
}
