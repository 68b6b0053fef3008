using System;
using UnityEngine;

using Photon.Pun;
using Photon.Pun.UtilityScripts;

using Gameplay.Carryables;
using Gameplay.Utilities;

using SYSALIN.Client.Player.Interactions.Build;
using SYSALIN.Client.Ship.Interactions;
using SYSALIN.Client.Ship.Modules;

using SYSALIN.Game.Player;
using SYSALIN.Game.SpaceObjects;
using SYSALIN.Game.SpaceObjects.Controllers;

using SYSALIN.Objects;

using SYSALIN.Ship.Modules;
using SYSALIN.Ship.Hull;

namespace SYSALIN.Ship.Object
{
    public abstract partial class InteractiveCarryable : CarryableObject
    {
        /// <summary>
        /// Default interaction time is 3000 ms, three seconds.
        /// </summary>
        public int InteractionDurationMs = 3000;
        public UnityEngine.Events.UnityEvent OnStartedInteraction;
        public UnityEngine.Events.UnityEvent OnStoppedInteraction;
        public UnityEngine.Events.UnityEvent OnCompletedInteraction;
        public UnityEngine.Events.UnityEvent<Animator> OnAnimatorSet;
        public UnityEngine.Events.UnityEvent<GameObject> OnBoneSet;
        public UnityEngine.Events.UnityEvent<GameObject> OnCarryableContainerSet;

        [NonSerialized] public bool IsInteracting;
        [NonSerialized] public Animator PlayerAnimator;
        [NonSerialized] public GameObject Bone;
        [NonSerialized] public GameObject MyCarryableContainer;
        /// <summary>
        /// Photon server time in milliseconds, shared by all clients so elapsed time can be
        /// compared across the room.
        /// </summary>
        public int InteractionStartTimestamp;

        public abstract Vector3? TargetPosition { get; }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// Each frame while interacting, pins the bone's local position to the target the subclass
        /// supplies; once InteractionDurationMs of server time have passed the interaction completes.
        /// </summary>
        public virtual void Update()
        {
            if (IsInteracting && unchecked(PhotonNetwork.ServerTimestamp - InteractionStartTimestamp) >= InteractionDurationMs)
            {
                CompleteInteraction();
                return;
            }
            if (IsInteracting && Bone != null && TargetPosition.HasValue)
            {
                if(Bone != null)
                    Bone.transform.localPosition = TargetPosition.Value;
            }
        }

        public virtual void StartInteraction()
        {
            Debug.Log($"[InteractiveCarryable] ({gameObject.name})StartInteraction", gameObject);
            IsInteracting = true;
            OnStartedInteraction.Invoke();
            InteractionStartTimestamp = PhotonNetwork.ServerTimestamp;
        }

        /// <summary>
        /// Stop and complete both clear IsInteracting but raise different events, so listeners can
        /// tell cancel from finish.
        /// </summary>
        public virtual void StopInteraction()
        {
            Debug.Log($"[InteractiveCarryable] ({gameObject.name})StopInteraction", gameObject);
            IsInteracting = false;
            OnStoppedInteraction.Invoke();
        }

        public virtual void CompleteInteraction()
        {
            Debug.Log($"[InteractiveCarryable] ({gameObject.name})CompleteInteraction", gameObject);
            IsInteracting = false;
            OnCompletedInteraction.Invoke();
        }

        public void SetPlayerAnimator(Animator playerAnimator)
        {
            PlayerAnimator = playerAnimator;
            OnAnimatorSet.Invoke(playerAnimator);
        }

        public void SetPlayerBone(GameObject bone)
        {
            Bone = bone;
            OnBoneSet.Invoke(bone);
        }

        public void SetCarryableContainer(GameObject carryableContainer)
        {
            MyCarryableContainer = carryableContainer;
            OnCarryableContainerSet.Invoke(MyCarryableContainer);
        }
    }
}
