/*
 * A MonoBehaviourPunSync that keeps a Transform, and optionally its Rigidbody, matched across the
 * Photon network by overriding WriteData and ReadData. It stores the received targetPosition and
 * targetRotation, and the last synced position, rotation and velocities with the times they
 * arrived. It also keeps correction speeds and teleport distances. Update is Unity's per-frame
 * callback, and UpdateVelocity and UpdateCorrectionVelocity are virtual so subclasses can replace
 * them.
 */
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Photon.Pun;
using Sirenix.OdinInspector;
using UnityEngine;

public class SimpleTransformSync : MonoBehaviourPunSync {
	public bool running = false;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Start() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Reset() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void WriteData(PhotonStream stream, bool requestFullSync) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override void ReadData(PhotonStream stream, double sendTime) { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void UpdateCorrectionVelocity() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public virtual void UpdateVelocity() { }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update() { }

	/// <summary>
	/// The flags combine in one byte, for example Position | Velocity = 1 + 4 = 5, and all four
	/// together give 15.
	/// </summary>
	public enum DataSendType : byte {
		Position = 1 << 0,
		Rotation = 1 << 1,
		Velocity = 1 << 2,
		AnglularVelocity = 1 << 3
	}

	public Vector3 targetPosition;
	public Quaternion targetRotation;

	public Transform objTransform;
	public Rigidbody objRigidbody;

	public Vector3 Position {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { }
	}

	public Quaternion Rotation {
		[MethodImpl(MethodImplOptions.NoInlining)]
		get { return default; }
		[MethodImpl(MethodImplOptions.NoInlining)]
		set { }
	}

	public bool SyncRigidbody = true;
	public bool SyncLocalSpace = true;

	public float TeleportDistance = 1f;
	public float TeleportDistanceSpeedMult = 1000f;

	public Vector3 lastSyncPositon;
	public Quaternion lastSyncRotation;
	public Vector3 lastSyncVelocity;
	public Vector3 lastSyncAngularVelocity;

	public float velocity;
	public float angularVelocity;

	/// <summary>
	/// These times are doubles, the same type as the sendTime that ReadData receives.
	/// </summary>
	public double lastPositionSyncTime = 0f;
	public double lastRotationSyncTime = 0f;
	public double positionUpdateDeltaTime = 1f;
	public double rotationUpdateDeltaTime = 1f;

	public float correctionVelocity;
	public float correctionAngularVelocity;

	public bool Continuous = false;
	public bool rigidbodySleepLock = false;
	public byte receivedMask = 0;

	public bool previousPosValid = false;
	public bool previousRotValid = false;
	public const float MIN_SYNC_ANGLE = 0.7f;
	public const float MIN_SYNC_DISTANCE = 0.03f;
	public const float MIN_SYNC_VELOCITY = .025f;
	public const float NULLIFY_VELOCITY = 0.002f;

	public int sendCounter = 0;
	public int sendInterval = 3;
	/// <summary>
	/// Created along with the component, so the history starts empty rather than null.
	/// </summary>
	public Queue<float> velocityHistory = new Queue<float>();
}
