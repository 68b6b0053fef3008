using System;
using SYSALIN.Objects;
using UnityEngine;

namespace Gameplay.Carryables
{
	/// <summary>
	/// The carrier as a socket uses it: the held carryable, its move into place, and the checks
	/// before inserting or taking it out.
	/// </summary>
	public partial class Carrier
	{
		/// <summary>
		/// Seconds a carryable takes to move into place after it is set.
		/// </summary>
		public float TransitionDuration = 0.5f;

		[NonSerialized] public float transitionStartTime = float.NegativeInfinity;

		/// <summary>
		/// How the last carryable was sent out; null before any ejection.
		/// </summary>
		[NonSerialized] public Enum lastEjectMethod;

		public CarryableObject Carryable => payload;

		public bool HasCarryable => payload != null;

		/// <summary>
		/// Raised after a carryable was set into the carrier, and after the carrier was cleared.
		/// </summary>
		public UnityEngine.Events.UnityEvent OnInserted = new UnityEngine.Events.UnityEvent();
		public UnityEngine.Events.UnityEvent OnCleared = new UnityEngine.Events.UnityEvent();

		public ICarrier SelfCarrier => owner;

		/// <summary>
		/// Setting null clears the carrier; setting a carryable holds it.
		/// </summary>
		public CarryableObject ActiveCarryable
		{
			get => payload;
			set
			{
				if (value == null)
					ClearCarryable();
				else
					SetCarryable(value);
			}
		}

		/// <summary>
		/// From 0 when a carryable was set to 1 once it sits in place.
		/// </summary>
		public float CarryableTransitionPercentage =>
			TransitionDuration <= 0f ? 1f : Mathf.Clamp01((Time.time - transitionStartTime) / TransitionDuration);

		public bool IsCarryableTransitioning => payload != null && CarryableTransitionPercentage < 1f;

		public bool CanInsert(CarryableObject carryable) => carryable != null && payload == null && DoesAccept(carryable);

		public bool CanRetrieve() => payload != null && !IsCarryableTransitioning;

		/// <summary>
		/// Holds the carryable at once, as the network told, and starts its move into place.
		/// </summary>
		public void SetCarryable(CarryableObject carryable)
		{
			SetPayLoadInternal(carryable);
			transitionStartTime = Time.time;
			PayloadChanged?.Invoke(carryable);
			OnInserted.Invoke();
		}

		public void ClearCarryable()
		{
			ClearPayload();
			transitionStartTime = float.NegativeInfinity;
			PayloadChanged?.Invoke(null);
			OnCleared.Invoke();
		}

		/// <summary>
		/// Sends the carryable out with the velocity.
		/// </summary>
		public void StartEject(Vector3 velocity, Enum ejectMethod)
		{
			lastEjectMethod = ejectMethod;
			EjectCarryable(velocity);
		}

		public void NotifyAcquired(CarryableObject carryable)
		{
			onObjectAcquired?.Invoke(owner, carryable, owner);
		}

		public void NotifyReleased(CarryableObject carryable)
		{
			onObjectReleased?.Invoke(owner, carryable);
		}

		/// <summary>
		/// Drops the payload overrides and any move in progress.
		/// </summary>
		public void ResetToBaseValues()
		{
			OverrideSentPayloadToNull = false;
			OverrideSentPayloadToNullOneshot = false;
			transitionStartTime = float.NegativeInfinity;
			lastEjectMethod = null;
		}
	}
}
