/*
 * Turns a weapon's yaw and pitch elements and keeps each locked axis inside its min and max
 * angles. Angles are exchanged as 2D perspective rotations, with x as pitch and y as yaw.
 * OnWeaponInput first forwards input to mounted receivers such as the scope, then rotates on the
 * torpedo aim actions. A mirrored pair shares one PivotSharedData: Update publishes the
 * perspective world rotation into it, and the inactive side reads it instead of its own
 * transforms. FixedUpdate averages recent rotation steps into rotationVelocity, which Photon sends
 * with localRotation from the active side; Init must run before anything touches the elements.
 */
using System;
using System.Collections.Generic;
using SYSALIN.Client;
using SYSALIN.Space;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.CompositeWeapons
{
    public class WeaponPivot
        : WeaponElement, IPunObservable, IPunSplitSerialize, IReceiveWeaponInput, IWeaponMirrorAware
    {
        /// <summary>
        /// The prefab the weapon builds this element from: the element itself.
        /// </summary>
        public WeaponPivot ElementPrefab => this;

        /// <summary>
        /// Rotation state that a mirrored pair shares by reference once SetMirrorPosition hands
        /// over the partner's instance; x holds pitch and y holds yaw.
        /// </summary>
        public class PivotSharedData
        {
            public Vector2 PerspectiveWorldRotation;
            public Quaternion WorldRotation;
            public Vector2 PerspectiveTargetWorldRotation;
        }

        public PivotSharedData SharedData;

        /// <summary>
        /// Marks the side that takes input and writes to the network; the other side reads.
        /// </summary>
        public bool active;

        [SerializeField]
        public bool invertedRotation;

        [NonSerialized]
        public float RotationZoomModifier;

        [FormerlySerializedAs("FeederMountPoint")]
        public Transform CasingMountPoint;

        [NonSerialized]
        public PivotYawElement YawElement;

        [NonSerialized]
        public PivotPitchElement PitchElement;

        public Vector3 rotationVelocity = Vector3.zero;

        public Vector3 RotationVelocity
        {
            get
            {
                return rotationVelocity;
            }
        }

        public Vector2 previousLocalRotation;

        /// <summary>
        /// Number of per-step deltas averaged into rotationVelocity; the velocity only updates
        /// while this many are queued.
        /// </summary>
        public const int ROTATION_HISTORY_CAPACITY = 3;

        public Queue<Vector3> localRotationHistory = new Queue<Vector3>();

        public Transform pivotParentTransform
        {
            // The frame that local rotations are measured against; it throws until Init has found
            // PitchElement.
            get { return PitchElement.transform.parent; }
        }

        public Quaternion worldRotation
        {
            get
            {
                // The parent's rotation times the pitch element's local rotation, which equals the
                // pitch element's own world rotation.
                return pivotParentTransform.rotation *
                    PitchElement.transform.localRotation;
            }

            // If either axis is locked, the clamped path writes a local rotation and leaves the
            // step history alone; only with both axes free are the transforms set in world space.
            set
            {
                // If this pivot's motion is limited, we need to do some transformations to make sure the final outcome is what we're expecting.
                if (UnlockedPitch == false || UnlockedYaw == false)
                {
                    // Transform the value into the local space of the vehicle to remove unnecessary... transformation
                    // Then back to perspective space for both checks
                    var valueToSet = WorldToLocalRotation(value);
                    var perspRot = QuatToPerspectiveRot(WorldToLocalRotation(value));
                    // With MinAnglePitch -10 and MaxAnglePitch 30, a requested pitch of 50 clamps
                    // to 30 and one of -40 clamps to -10, so the branches below fire; an in-range
                    // pitch keeps the Euler angles from valueToSet.
                    var clampedRot = ClampPerspectiveRotation(perspRot);

                    //... and center it so that the rotation is properly limited around center and not 0, most likely.
                    if (UnlockedPitch == false)
                    {
                        // Since the return value of ClampPerspectiveRotation will always be at most equal, the check
                        // here will only hit if it's been clamped down.
                        if (Mathf.Abs(perspRot.x) > Mathf.Abs(clampedRot.x))
                        {
                            // Center the clamp around the actual center of where the pitch can go, since min and max are not always symmetical.
                            var clampAngle = Mathf.Abs(CenterFocusAngle(clampedRot).x);
                            // Signum means that the angle will be either negative or positive, not 0.
                            // So, if there will be no rotation, we face angle 0.
                            if ((int)Mathf.Sign(clampedRot.x) != (int)Mathf.Sign(perspRot.x))
                            {
                                // With limits 10 to 30, a requested pitch of -20 clamps to +10;
                                // the signs differ, so the pitch ends at 0.
                                clampAngle = 0;
                            }
                            // It needs to retain sign, otherwise pitching will be inverted.
                            valueToSet = Quaternion.Euler(Mathf.Sign(perspRot.x) * clampAngle, valueToSet.eulerAngles.y, valueToSet.eulerAngles.z);
                        }
                    }
                    if (UnlockedYaw == false)
                    {
                        // Since the return value of ClampPerspectiveRotation will always be at most equal, the check
                        // here will only hit if it's been clamped down.
                        if (Mathf.Abs(perspRot.y) > Mathf.Abs(clampedRot.y))
                        {
                            var clampAngle = Mathf.Abs(CenterFocusAngle(clampedRot).y);
                            // Signum means that the angle will be either negative or positive, not 0.
                            // So, if there will be no rotation, we face angle 0.
                            if ((int)Mathf.Sign(clampedRot.y) != (int)Mathf.Sign(perspRot.y))
                            {
                                clampAngle = 0;
                            }
                            // Rebuilds the rotation with the clamped yaw, keeping pitch and roll
                            // from valueToSet, which may already hold a clamped pitch.
                            valueToSet = Quaternion.Euler(valueToSet.eulerAngles.x, Mathf.Sign(perspRot.y) * clampAngle, valueToSet.eulerAngles.z);
                        }
                    }

                    // Put it in back again and set it.
                    PitchElement.transform.localRotation = valueToSet;
                    return;
                }

                // Have to set YawElement first to prevent the pitch from spinning around
                PitchElement.transform.localRotation = Quaternion.identity;
                // The pitch element is reset and the yaw element aligned to the parent, so the
                // world value written next is carried by the pitch element alone.
                YawElement.transform.rotation = pivotParentTransform.rotation;

                PitchElement.transform.rotation = value;

                // Empties the step history, so rotationVelocity keeps its last value until
                // ROTATION_HISTORY_CAPACITY new steps are queued.
                localRotationHistory.Clear();
            }
        }

        public Vector2 perspectiveWorldRotation
        {
            // Perspective view of worldRotation; setting it converts the value and goes through
            // the worldRotation setter, clamps included.
            get { return QuatToPerspectiveRot(worldRotation); }
            set { worldRotation = PerspectiveToQuatRot(value); }
        }

        public Vector2 PerspectiveLocalRotation
        {
            // Reflects the cached localRotation field, which Start, SetRotationLocalSpace and
            // network reads update; writes through worldRotation don't change it.
            get { return QuatToPerspectiveRot(localRotation); }
        }

        public override bool ListenForInput
        {
            // Only the active side of a pair listens for input.
            get { return active; }
        }

        /// <summary>
        /// The min and max limits apply only to locked axes; an unlocked axis turns freely.
        /// </summary>
        public bool UnlockedPitch = false;
        public float MinAnglePitch = 0, MaxAnglePitch = 0;
        public bool UnlockedYaw = false;
        public float MinAngleYaw = 0, MaxAngleYaw = 0;

        /// <summary>
        /// Last local rotation set through SetRotationLocalSpace or received from the network;
        /// Rotate and RotateTowardsLocalSpace build on it.
        /// </summary>
        public Quaternion localRotation;
        public Vector2 perspectiveLocalRotation;

        public void Awake()
        {
            // Each pivot starts with its own shared data; SetMirrorPosition may replace it with
            // the partner's.
            SharedData = new PivotSharedData();
        }

        public void Start()
        {
            // Caches the starting local rotation; it needs PitchElement, which Init assigns.
            localRotation = PitchElement.transform.localRotation;
        }

        public override void Init(CompositeWeaponModule module)
        {
            base.Init(module);
            // The true argument includes inactive children in the search.
            YawElement = GetComponentInChildren<PivotYawElement>(true);
            PitchElement = GetComponentInChildren<PivotPitchElement>(true);
            // Registers with the player input receiver; OnDestroy unregisters.
            PlayerInputReciever.RegisterPlayerWeaponActionReciever(this);
        }

        public void GlobalTakeover()
        {
            // Reapplies the cached local rotation through the world setter, so the limits are
            // enforced again against the current parent.
            worldRotation = LocalToWorldRotation(localRotation);
        }

        public void OnDestroy()
        {
            PlayerInputReciever.UnregisterPlayerWeaponActionReciever(this);
            // Only a weapon whose CWPrefab is named "PlayerAim" destroys its range slider objects.
            if (IsPlayerCompositeWeapon())
            {
                if (YawElement)
                {
                    if (YawElement.rangeSlider)
                        Destroy(YawElement.rangeSlider.gameObject);
                }

                if (PitchElement)
                {
                    if (PitchElement.rangeSlider)
                        Destroy(PitchElement.rangeSlider.gameObject);
                }
            }
        }

        public bool IsPlayerCompositeWeapon()
        {
            // Compares the name of CWPrefab, which is the WeaponBase object or, without one, the
            // transform root.
            return CWPrefab.name.Equals("PlayerAim");
        }

        public void Update()
        {
            // Published each frame, so a mirrored partner holding the same data can read the
            // rotation.
            SharedData.PerspectiveWorldRotation = QuatToPerspectiveRot(worldRotation);
        }

        public void FixedUpdate()
        {
            // Records this step's pitch and yaw change; DeltaAngle wraps, so a move from 359 to 1
            // degree counts as +2, not -358.
            var currentLocalEuler = PitchElement.transform.localEulerAngles;
            localRotationHistory.Enqueue(new Vector3(
                Mathf.DeltaAngle(previousLocalRotation.x, currentLocalEuler.x),
                Mathf.DeltaAngle(previousLocalRotation.y, currentLocalEuler.y),
                0));
            // Trims the queue to the newest ROTATION_HISTORY_CAPACITY steps.
            while (localRotationHistory.Count > ROTATION_HISTORY_CAPACITY)
            {
                localRotationHistory.Dequeue();
            }

            if (localRotationHistory.Count == ROTATION_HISTORY_CAPACITY)
            {
                var linearAvg = Vector3.zero;
                foreach (var rotation in localRotationHistory)
                {
                    linearAvg += rotation;
                }

                linearAvg /= localRotationHistory.Count;
                // The mean step divided by the time step gives degrees per second: steps of 1, 2
                // and 3 degrees at a 0.02 s fixed step average 2 and give 100.
                rotationVelocity = linearAvg / Time.fixedDeltaTime;
            }

            // Kept for the next step's delta; it starts at zero, so the first recorded step is
            // measured from 0 degrees.
            previousLocalRotation = new Vector2(PitchElement.transform.localEulerAngles.x, PitchElement.transform.localEulerAngles.y);
        }

        public void OnWeaponInput(WeaponActionType type, object data)
        {
            // Forwarded before any filtering, so receivers such as the scope see every action
            // type.
            ForwardWeaponInput(type, data);
            if (type != WeaponActionType.TorpedoWeaponPitch &&
                    type != WeaponActionType.TorpedoWeaponYaw &&
                    type != WeaponActionType.TorpedoWeapon
                )
            {
                return;
            }

            // The three torpedo aim actions must carry a boxed Vector2; any other payload throws
            // InvalidCastException here.
            var inputData = (Vector2)data;
            Rotate(inputData);
        }

        public void Rotate(Vector2 rotation)
        {
            // With both axes locked, input never turns the pivot.
            if (!UnlockedPitch && !UnlockedYaw)
            {
                return;
            }

            // Adds the input to the current local perspective angles and clamps the locked axes;
            // SetRotationLocalSpace clamps again before writing.
            var rotationDelta = ClampPerspectiveRotation(rotation + QuatToPerspectiveRot(localRotation));
            var newRot = PerspectiveToQuatRot(rotationDelta);
            SetRotationLocalSpace(newRot);
        }

        public Quaternion ClampWorldRotation(Quaternion rotation)
        {
            // Same conversion and clamp as ClampLocalRotation; only the name marks the space of
            // the rotation passed in.
            Vector2 rot = QuatToPerspectiveRot(rotation);
            return PerspectiveToQuatRot(ClampPerspectiveRotation(rot));
        }

        public void UpdateTurretRotationFromWorldPerspective()
        {
            // Both pitch branches compute the same angle; for yaw, the unlocked branch also sets
            // the yaw element to the parent's rotation before it writes the local rotation.
            var parentRotation = pivotParentTransform.rotation;
            if (UnlockedPitch)
            {
                var pitchDelta =
                    SharedData.PerspectiveTargetWorldRotation.x -
                    SharedData.PerspectiveWorldRotation.x;

                // Current plus delta gives the target angle. It is wrapped to [0,360), reduced by
                // Quaternion.Angle to an unsigned 0 to 180 and given the delta's sign: current 20
                // and target -30 give a delta of -50, 330 after wrapping, 30 unsigned and -30 in
                // the end.
                var pitchOffset = CenterFocusAngle(pitchDelta);
                var angle = SharedData.PerspectiveWorldRotation.x + pitchOffset;
                angle %= 360;
                angle = (angle + 360) % 360;
                angle = Quaternion.Angle(Quaternion.Euler(angle, 0, 0), Quaternion.Euler(0, 0, 0));

                if (pitchDelta < 0)
                {
                    angle *= -1;
                }

                PitchElement.transform.localRotation = Quaternion.Euler(angle, 0, 0);
            }
            else
            {
                var pitchDelta =
                    SharedData.PerspectiveTargetWorldRotation.x -
                    SharedData.PerspectiveWorldRotation.x;

                var pitchOffset = CenterFocusAngle(pitchDelta);
                var angle = SharedData.PerspectiveWorldRotation.x + pitchOffset;
                angle %= 360;
                angle = (angle + 360) % 360;
                angle = Quaternion.Angle(Quaternion.Euler(angle, 0, 0), Quaternion.Euler(0, 0, 0));

                if (pitchDelta < 0)
                {
                    angle *= -1;
                }

                PitchElement.transform.localRotation = Quaternion.Euler(angle, 0, 0);
            }

            if (UnlockedYaw)
            {
                YawElement.transform.rotation = parentRotation;

                var yawDelta =
                    SharedData.PerspectiveTargetWorldRotation.y -
                    SharedData.PerspectiveWorldRotation.y;

                var yawOffset = CenterFocusAngle(yawDelta);
                var angle = SharedData.PerspectiveWorldRotation.y + yawOffset;
                angle %= 360;
                angle = (angle + 360) % 360;
                angle = Quaternion.Angle(Quaternion.Euler(0, angle, 0), Quaternion.Euler(0, 0, 0));

                if (yawDelta < 0)
                {
                    angle *= -1;
                }

                YawElement.transform.localRotation = Quaternion.Euler(0, angle, 0);
            }
            else
            {
                var yawDelta =
                    SharedData.PerspectiveTargetWorldRotation.y -
                    SharedData.PerspectiveWorldRotation.y;

                var yawOffset = CenterFocusAngle(yawDelta);
                var angle = SharedData.PerspectiveWorldRotation.y + yawOffset;
                angle %= 360;
                angle = (angle + 360) % 360;
                angle = Quaternion.Angle(Quaternion.Euler(0, angle, 0), Quaternion.Euler(0, 0, 0));

                if (yawDelta < 0)
                {
                    angle *= -1;
                }

                YawElement.transform.localRotation = Quaternion.Euler(0, angle, 0);
            }
        }

        public Quaternion ClampLocalRotation(Quaternion rotation)
        {
            Vector2 rot = QuatToPerspectiveRot(rotation);
            return PerspectiveToQuatRot(ClampPerspectiveRotation(rot));
        }

        /// <summary>
        /// Clamps each locked axis around the middle of its range: pitch limits -10 and 30 have
        /// middle 10 and half width 20, so 50 becomes 30. Results above 180 have 360 taken off, so
        /// with limits 170 to 200 an input of 185 comes back as -175.
        /// </summary>
        public Vector2 ClampPerspectiveRotation(Vector2 rot)
        {
            if (!UnlockedPitch)
            {
                // The subtraction isn't wrapped, so the input must be in the same degree range as
                // the limits: with limits -10 to 30, an input of 350 clamps to 30.
                var centered = CenterFocusAngle(rot.x - (MinAnglePitch + MaxAnglePitch) / 2);
                var updatedAngle = Mathf.Clamp(centered, -Mathf.Abs(MaxAnglePitch - MinAnglePitch) / 2, Mathf.Abs(MaxAnglePitch - MinAnglePitch) / 2);
                var unCentered = updatedAngle + (MinAnglePitch + MaxAnglePitch) / 2;
                if (unCentered > 180) unCentered -= 360;
                rot.x = unCentered;
            }
            if (!UnlockedYaw)
            {
                var centered = CenterFocusAngle(rot.y - (MinAngleYaw + MaxAngleYaw) / 2);
                var updatedAngle = Mathf.Clamp(centered, -Mathf.Abs(MaxAngleYaw - MinAngleYaw) / 2, Mathf.Abs(MaxAngleYaw - MinAngleYaw) / 2);
                    var unCentered = updatedAngle + (MinAngleYaw + MaxAngleYaw) / 2;
                    if (unCentered > 180) unCentered -= 360;
                    rot.y = unCentered;
            }

            return new Vector2(rot.x, rot.y);
        }

        public Vector3 CenterPerspectiveEulerRotation(Vector3 euler)
        {
            return new Vector3(
                CenterFocusAngle(euler.x),
                CenterFocusAngle(euler.y),
                0);
        }

        public float CenterFocusAngle(float input)
        {
            // Returns its input unchanged, so every angle routed through it passes as it is.
            return input;
        }

        public Vector2 CenterFocusAngle(Vector2 input)
        {
            return new Vector2(CenterFocusAngle(input.x), input.y);
        }

        public Vector2 QuatToPerspectiveRot(Quaternion rot)
        {
            // Multiplies in a roll of minus the Euler pitch before PerspectiveAngles reads the two
            // angles.
            Quaternion preservedPitchRot = rot * Quaternion.Euler(0, 0, -CenterFocusAngle(rot.eulerAngles.x));
            Vector2 angles = preservedPitchRot.PerspectiveAngles();
            angles.x = CenterFocusAngle(angles.x);
            return angles;
        }

        public Quaternion PerspectiveToQuatRot(Vector2 rot)
        {
            rot.x = CenterFocusAngle(rot.x);
            // Puts the pitch into the roll as well, matching the roll that QuatToPerspectiveRot
            // takes out.
            return Quaternion.Euler(rot.x, rot.y, CenterFocusAngle(rot.x));
        }

        public Quaternion WorldToLocalRotation(Quaternion rot)
        {
            // Converts between world space and the frame of the pitch element's parent.
            return Quaternion.Inverse(pivotParentTransform.rotation) * rot;
        }

        public Quaternion LocalToWorldRotation(Quaternion rot)
        {
            return pivotParentTransform.rotation * rot;
        }

        public void RotateTowardsWorldSpace(Quaternion targetRotWS, float maxDegrees)
        {
            // Steps at most maxDegrees toward the target and clamps in perspective space; the
            // world setter then clamps the locked axes again.
            var oldRot = worldRotation;
            var newRot = Quaternion.RotateTowards(oldRot, targetRotWS, maxDegrees);
            worldRotation = ClampWorldRotation(newRot);
        }

        public void RotateTowardsLocalSpace(Quaternion targetRotLS, float maxDegrees)
        {
            var oldRotLS = localRotation;
            // Starts from the cached localRotation, not from the transform.
            var newRotLS = Quaternion.RotateTowards(oldRotLS, targetRotLS, maxDegrees);
            SetRotationLocalSpace(ClampLocalRotation(newRotLS));
        }

        public void SetTargetYawPitchWorld(float yaw, float pitch)
        {
            // Each axis is clamped on its own, with the other axis set to 0, and the result is
            // stored as (pitch, yaw). It only sets the target that
            // UpdateTurretRotationFromWorldPerspective turns toward.
            SharedData.PerspectiveTargetWorldRotation = new Vector2(ClampPerspectiveRotation(new Vector2(pitch, 0)).x, ClampPerspectiveRotation(new Vector2(0, yaw)).y);
        }

        public void SetYawPitch(float yaw, float pitch)
        {
            // The Euler order is pitch, then yaw, then roll 0, the reverse of the parameter order.
            SetRotationLocalSpace(ClampLocalRotation(Quaternion.Euler(pitch, yaw, 0)));
        }

        public void SetYawPitchWorld(float yaw, float pitch)
        {
            // Overwrites the current perspective in shared data, then drives both elements from it
            // toward the stored target.
            SharedData.PerspectiveWorldRotation = new Vector2(pitch, yaw);
            UpdateTurretRotationFromWorldPerspective();
        }

        public void SetRotationLocalSpace(Quaternion localSpaceRotation)
        {
            // Caches and writes the same clamped rotation, so the localRotation field and the
            // pitch element stay equal.
            localRotation = ClampLocalRotation(localSpaceRotation);
            PitchElement.transform.localRotation = localRotation;
        }

        public void SetRotationWorldSpace(Quaternion rotation)
        {
            worldRotation = rotation;
        }

        public bool IsOrbitObjectInFiringArc(Vector3 targetPosition)
        {
            // Delta x is pitch and y is yaw; Mathf.Sign of 0 is 1, so a zero delta is checked
            // against the max limit.
            var deltaOrbit = GetPerspectiveDeltaToTarget(targetPosition);
            var ySign = Mathf.Sign(deltaOrbit.y);
            var xSign = Mathf.Sign(deltaOrbit.x);

            // With both axes free, every direction is in the arc.
            if (UnlockedPitch && UnlockedYaw)
            {
                return true;
            }

            if (UnlockedYaw)
            {
                // With yaw free, only pitch is checked: against MaxAnglePitch for a positive delta
                // and MinAnglePitch for a negative one, so limits -10 and 30 reject a delta of
                // -15.
                if (Mathf.Abs(deltaOrbit.x) <= (xSign > 0 ? Mathf.Abs(MaxAnglePitch) : Mathf.Abs(MinAnglePitch)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            if (UnlockedPitch)
            {
                // With pitch free, only yaw is checked, the same way against the yaw limits.
                if (Mathf.Abs(deltaOrbit.y) <= (ySign > 0 ? Mathf.Abs(MaxAngleYaw) : Mathf.Abs(MinAngleYaw)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // With both axes locked, both must pass.
            if ((Mathf.Abs(deltaOrbit.y) <= (ySign > 0 ? Mathf.Abs(MaxAngleYaw) : Mathf.Abs(MinAngleYaw))) &&
                    (Mathf.Abs(deltaOrbit.x) <= (xSign > 0 ? Mathf.Abs(MaxAnglePitch) : Mathf.Abs(MinAnglePitch))))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SetAngleLimits(float minPitch, float maxPitch, float minYaw, float maxYaw)
        {
            this.MinAngleYaw = minYaw;
            this.MaxAngleYaw = maxYaw;
            this.MinAnglePitch = minPitch;
            this.MaxAnglePitch = maxPitch;
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // The active side writes and every other side reads; PUN's Serialize reads or writes
            // according to the stream's direction.
            if (active)
            {
                WriteData(stream, info);
                return;
            }

            ReadData(stream, info);
        }

        public void SetMirrorPosition(bool isTop, IWeaponMirrorAware otherSide)
        {
            var otherPivot = otherSide as WeaponPivot;

            if (otherPivot == null)
            {
                return;
            }

            // Both pivots now hold one PivotSharedData object, so what the active side publishes
            // in Update is what the other side reads.
            SharedData = otherPivot.SharedData;

            // isTop picks which hull keeps the other side's element: the top side adds its
            // elements to the partner's hulls, the bottom side adds the partner's elements to its
            // own.
            if (isTop)
            {
                otherPivot.YawElement.baseHull.AddElementToPreserve(YawElement.transform, true);
            }
            else
            {
                YawElement.baseHull.AddElementToPreserve(
                    otherPivot.YawElement.transform,
                    true
                );
            }

            if (isTop)
            {
                otherPivot.PitchElement.baseHull.AddElementToPreserve(PitchElement.transform, true);
            }
            else
            {
                PitchElement.baseHull.AddElementToPreserve(
                    otherPivot.PitchElement.transform,
                    true
                );
            }
        }

        public void SetAsActiveSide(bool isActive)
        {
            active = isActive;
        }

        public void WriteData(PhotonStream stream, PhotonMessageInfo info)
        {
            // Reading and writing must list rotationVelocity and then localRotation in the same
            // order, since PUN streams are read by position.
            stream.Serialize(ref rotationVelocity);
            stream.Serialize(ref localRotation);
        }

        public void ReadData(PhotonStream stream, PhotonMessageInfo info)
        {
            stream.Serialize(ref rotationVelocity);
            stream.Serialize(ref localRotation);
        }

        public float AngleToTarget(Transform activeTargetTransform)
        {
            // Turns the target's perspective angles into a rotation, maps it through the parent's
            // rotation and then LocalToWorldRotation, and returns the length of the resulting
            // pitch and yaw pair in degrees.
            return (QuatToPerspectiveRot(
                LocalToWorldRotation(pivotParentTransform.rotation * Quaternion.Euler(
                    QuatToPerspectiveRot(activeTargetTransform.rotation).x,
                    QuatToPerspectiveRot(activeTargetTransform.rotation).y,
                    0))))
                .magnitude;
        }

        public Vector2 GetPerspectiveDeltaToTarget(Vector3 position)
        {
            // This accounts for the public rotation sharing mechanism.
            // Use active overrides the perspective
            Vector2 worldRot;

            // The inactive side of a mirrored pair uses the partner's published rotation instead
            // of its own transforms.
            if (active)
            {
                worldRot = QuatToPerspectiveRot(this.worldRotation);
            }
            else
            {
                worldRot = SharedData.PerspectiveWorldRotation;
            }

            // Both angles are wrapped into [0,360) to match NormalizeDegrees, and the delta is
            // taken as the shortest signed angle between them.
            var towards = new Vector2(
                (worldRot.x % 360 + 360) % 360,
                (worldRot.y % 360 + 360) % 360);

            // Direction from the pitch element to the position, as perspective angles; towards 330
            // and a target at 10 give a delta of 40.
            var orbitObjectPerspectivePosition =
                (AVQ.V3ToV2(WorldShipCamera.V3ToAng(position - PitchElement.transform.position))).NormalizeDegrees();

            var angleDelta = new Vector2(
                Mathf.DeltaAngle(towards.x, orbitObjectPerspectivePosition.x),
                Mathf.DeltaAngle(towards.y, orbitObjectPerspectivePosition.y));

            return angleDelta;
        }

        public Vector2 GetPerspectiveDeltaToTarget(OrbitObject target)
        {
            return GetPerspectiveDeltaToTarget(target.Position);
        }

        public Vector2 GetPerspectiveDeltaToLocalForward()
        {
            // This accounts for the public rotation sharing mechanism.
            // Use active overrides the perspective
            Vector2 worldRot;

            if (active)
            {
                worldRot = QuatToPerspectiveRot(this.worldRotation);
            }
            else
            {
                worldRot = SharedData.PerspectiveWorldRotation;
            }

            var towards = new Vector2(
                (worldRot.x % 360 + 360) % 360,
                (worldRot.y % 360 + 360) % 360);

            // Uses the pivot's own forward axis as the reference direction instead of a target
            // position.
            var localForward = Quaternion.LookRotation(this.transform.forward);

            var orbitObjectPerspectivePosition =
                AVQ.V3ToV2(
                    WorldShipCamera.V3ToAng(
                        localForward * Vector3.forward
                    )
                );

            orbitObjectPerspectivePosition =
                orbitObjectPerspectivePosition.NormalizeDegrees();

            var angleDelta = new Vector2(
                Mathf.DeltaAngle(towards.x, orbitObjectPerspectivePosition.x),
                Mathf.DeltaAngle(towards.y, orbitObjectPerspectivePosition.y));
            return angleDelta;
        }

        /// <summary>
        /// Elements mounted on this pivot that take the same input, such as the scope.
        /// </summary>
        [NonSerialized]
        public List<IReceiveWeaponInput> weaponInputReceivers = new List<IReceiveWeaponInput>();

        /// <summary>
        /// Bonus the pivot gets when it is one of a double pivot pair.
        /// </summary>
        [NonSerialized]
        public float DoublePivotAddition;

        /// <summary>
        /// The root of the composite weapon this pivot belongs to.
        /// </summary>
        public GameObject CWPrefab => WeaponBase != null ? WeaponBase.gameObject : transform.root.gameObject;

        /// <summary>
        /// Half the firing arc in degrees: the widest yaw limit, or all around when yaw is free.
        /// </summary>
        public float maxAngle => UnlockedYaw ? 180f : Mathf.Max(Mathf.Abs(MinAngleYaw), Mathf.Abs(MaxAngleYaw));

        /// <summary>
        /// The barrels mounted under this pivot.
        /// </summary>
        public List<MonoBehaviour> RegisteredBarrels => new List<MonoBehaviour>(GetComponentsInChildren<WeaponBarrelBase>());

        /// <summary>
        /// How fast the pivot turns, from its smoothed rotation velocity.
        /// </summary>
        public float smoothedDampeningRotationSpeed => rotationVelocity.magnitude;

        /// <summary>
        /// Ignores null and receivers already in the list.
        /// </summary>
        public void AddWeaponInputReceiver(IReceiveWeaponInput receiver)
        {
            if (receiver != null && !weaponInputReceivers.Contains(receiver))
                weaponInputReceivers.Add(receiver);
        }

        public void RemoveWeaponInputReceiver(IReceiveWeaponInput receiver)
        {
            weaponInputReceivers.Remove(receiver);
        }

        public void ForwardWeaponInput(WeaponActionType type, object data)
        {
            // Iterates over a copy, so receivers can add or remove themselves during dispatch.
            foreach (var receiver in weaponInputReceivers.ToArray())
                receiver.OnWeaponInput(type, data);
        }

        /// <summary>
        /// Turns the pivot so that its up axis points along the 2D direction.
        /// </summary>
        public void SetLookDirection(Vector2 direction)
        {
            // A near-zero direction has no heading, so the rotation is left as it is.
            if (direction.sqrMagnitude < Mathf.Epsilon)
                return;

            // Forward stays along world z while up points along the direction in the XY plane; the
            // value goes through the world setter and its clamps.
            SetRotationWorldSpace(Quaternion.LookRotation(Vector3.forward, new Vector3(direction.x, direction.y, 0f)));
        }
    }
}
