using System;
using SYSALIN.Space;
using UnityEngine;

namespace SYSALIN.Client.Player
{
    /// <summary>
    /// The local player's void jump: the course plotted, the phase it is in (a
    /// <see cref="Gameplay.Ship.VoidJump.VoidJumpState"/> phase number) and the movement it
    /// hands to the ship; the phase goes to the room through the player's properties.
    /// </summary>
    public class PlayerVoidJump : MonoBehaviour
    {
        public const string StateProperty = "voidJumpState";
        public const string DestinationProperty = "voidJumpDestination";

        public static PlayerVoidJump Local;

        public int voidJumpState;
        public DateTime voidJumpStateOffsetDateTime;
        public float voidJumpTimer;
        public TimeSpan departureInterval = TimeSpan.FromSeconds(10);
        public TimeSpan ETATimeSpan = TimeSpan.FromSeconds(30);
        public JumpLocation ActiveLocation = new JumpLocation();
        public string Destination;
        public InteractableBase DestinationObject;
        public MovementValues PlayerMovement = new MovementValues();
        public MovementValues CurrentMovementValues = new MovementValues();
        public Vector3 humanoidTargetPosition;
        public Quaternion humanoidTargetRotation = Quaternion.identity;
        public string LastEffects;
        public int SentToServer;
        public int SentToOwner;
        public int SentToMasterClient;

        public DateTime serverLocalTime => DateTime.UtcNow;

        public Vector3 forwardVector => transform.forward;

        public void Awake()
        {
            if (Local == null)
            {
                Local = this;
            }
        }

        public void OnDestroy()
        {
            if (Local == this)
            {
                Local = null;
            }
        }

        /// <summary>
        /// Sets the jump's destination: a named sector or an object to jump to; with neither, the
        /// destination is cleared. False when the named sector is empty.
        /// </summary>
        public bool PlotCourse(string destination = null, InteractableBase withObj = null)
        {
            if (destination == null && withObj == null)
            {
                Destination = null;
                DestinationObject = null;
                return true;
            }
            if (destination != null && destination.Trim().Length == 0)
            {
                Debug.LogError("No destination to plot a course to.");
                return false;
            }
            Destination = destination ?? withObj.name;
            DestinationObject = withObj;
            return true;
        }

        /// <summary>
        /// Enters the phase; the effect listeners on this object hear the phase number.
        /// </summary>
        public void SetState(int phase)
        {
            voidJumpState = phase;
            voidJumpStateOffsetDateTime = serverLocalTime;
            gameObject.SendMessage("OnVoidJumpPhase", phase, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>
        /// Stops the player's movement where it is.
        /// </summary>
        public void ForceComeToStop()
        {
            PlayerMovement.InitialMoveState = EngineState.Idle;
            PlayerMovement.InitialMoveSpeed = 0f;
            PlayerMovement.InitialMovePosition = transform.position;
            PlayerMovement.InitialMoveRotation = transform.rotation;
            PlayerMovement.InitialMoveDirection = transform.forward;
        }

        public void PlayEffectsForTransitionIntoExitVectorSet() => PlayEffects("ExitVectorSet");

        public void PlayEffectsForTransitionIntoRotating() => PlayEffects("Rotating");

        public void PlayEffectsForTransitionIntoSpinningUp() => PlayEffects("SpinningUp");

        public void PlayEffectsForTransitionIntoTravelling() => PlayEffects("Travelling");

        public void PlayEffectsForTransitionIntoApproachingDestination() => PlayEffects("ApproachingDestination");

        public void PlayEffectsForTransitionIntoSpinningDown() => PlayEffects("SpinningDown");

        public void PlayEffectsForTransitionIntoInactive() => PlayEffects("Inactive");

        /// <summary>
        /// Tells the effect listeners on this object which transition to play.
        /// </summary>
        private void PlayEffects(string transition)
        {
            LastEffects = transition;
            gameObject.SendMessage("OnVoidJumpEffects", transition, SendMessageOptions.DontRequireReceiver);
        }

        public void SendDataToServer()
        {
            SentToServer++;
            Publish();
        }

        public void SendDataToOwner()
        {
            SentToOwner++;
            Publish();
        }

        public void SendDataToMasterClient()
        {
            SentToMasterClient++;
            Publish();
        }

        /// <summary>
        /// Puts the phase and destination on the local player's properties, which the room shares.
        /// </summary>
        private void Publish()
        {
            var player = Photon.Pun.PhotonNetwork.LocalPlayer;
            if (player == null)
            {
                return;
            }
            player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable
            {
                { StateProperty, voidJumpState },
                { DestinationProperty, Destination }
            });
        }

        /// <summary>
        /// Where the player is: the sectors of its mission arc, nearest first.
        /// </summary>
        public class JumpLocation
        {
            public System.Collections.Generic.List<string> MainObjectiveSectors = new System.Collections.Generic.List<string>();

            public string ToFirstMainObjective() => MainObjectiveSectors.Count > 0 ? MainObjectiveSectors[0] : "";

            public string ToDeepMostMainObjective() => MainObjectiveSectors.Count > 0 ? MainObjectiveSectors[MainObjectiveSectors.Count - 1] : "";
        }

        /// <summary>
        /// How the ship moves when the jump hands it on.
        /// </summary>
        public class MovementValues
        {
            public EngineState InitialMoveState;
            public float InitialMoveSpeed;
            public Vector3 InitialMovePosition;
            public Vector3 InitialMoveDirection = Vector3.forward;
            public Quaternion InitialMoveRotation = Quaternion.identity;
        }
    }
}
