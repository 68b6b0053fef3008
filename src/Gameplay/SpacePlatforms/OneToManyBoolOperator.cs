/*
 * Turns changes of one input bool into toggles of an output bool and mirrors the output to a set
 * of indicator bools, each optionally inverted. Only the input's subscription, added in OnEnable
 * and removed in OnDisable, starts a toggle, and the master client streams both values to the
 * others.
 */
using SYSALIN.Client.Ship;
using FMODUnity;
using Photon.Pun;
using UnityEngine;

namespace Gameplay.SpacePlatforms {
    public class OneToManyBoolOperator : BoolOperator {
        public ChangeResponsiveBool Input;
        public ChangeResponsiveBool Output;

        [System.Serializable]
        public class OutputIndicator {
            public MemberReference<ChangeResponsiveBool> OutputIndicatorRef;
            [Tooltip("If checked: outputIndicator will be set to false when True and set to true when False.")]
            public bool InvertOutput;
            /// <summary>
            /// Filled from OutputIndicatorRef in Start; UpdateControlledValue writes through it, so
            /// it needs Start to have run.
            /// </summary>
            [HideInInspector]
            public ChangeResponsiveBool OutputIndicatorBool;
        }

        public void Start() {
            foreach (var ocv in OutputControlledValues) {
                ocv.OutputIndicatorBool = ocv.OutputIndicatorRef.Ref();
            }
        }
        
        public override ChangeResponsiveBool IndexToBool(byte index) {
            // Index 0 is the output; every other index maps to the input.
            return index == 0 ? Output : Input;
        }
        
        public OutputIndicator[] OutputControlledValues;

        public void OnEnable() {
            Input.Subscribe(CheckForOutputToggle);
        }
        public void OnDisable() {
            Input.Unread(CheckForOutputToggle);
        }
        public void CheckForOutputToggle(bool newVal) {
            // Stops when SetBoolState on the input returns false.
            if (!ChangeInputState(Input, 1, newVal)) return;
            // Example: the input becomes true while the output is true, so the output flips to
            // false; if the output was false it stays.
            if (Input.value != Output.value) return;
            
            Output.SetBoolState(!Output.value);
            UpdateControlledValue(Output.value);
        }

        public void UpdateControlledValue(bool newValue) {
            foreach (var ocv in OutputControlledValues) {
                ocv.OutputIndicatorBool.SetBoolState(ocv.InvertOutput ? !newValue : newValue);
            }
        }
        
        public override void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
            if (PhotonNetwork.IsMasterClient) {
                // Read back below in the same order, input first.
                stream.SendNext(Input.value);
                stream.SendNext(Output.value);
            } else {
                var lastInput = (bool)stream.ReceiveNext();
                var lastOutput = (bool)stream.ReceiveNext();
                
                Input.SetBoolState(lastInput);
                Output.SetBoolState(lastOutput);
            }
        }

        public override string ToString() {
            return gameObject.name + " " + Input.value + Output.value + "\n" + Input.ChangeSub.GetInvocationList().Length + " " + Output.ChangeSub.GetInvocationList().Length;
        }
    }
}
