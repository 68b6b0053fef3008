using DG.Tweening;
using UnityEngine;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Hull
{
	/// <summary>
	/// Tweens one door node or a pair between the stored closed pose and that pose plus the
	/// configured offset and rotation.
	/// </summary>
	public class DoorAnimationProvider : MonoBehaviour
	{
		[Header("Door Setup")]
		[SerializeField] public Ease closeEase =  Ease.OutQuart;
		[SerializeField] public Ease openEase = Ease.OutQuart;
		[SerializeField] public float delayClose;
		[SerializeField] public float durationClose;
		[SerializeField] public float delayOpen;
		[SerializeField] public float durationOpen;
		
		[Header("Door Properties")]
		[SerializeField] public bool useDoubleDoors;
		
		[Header("DOUBLE DOORS:")]
		[SerializeField] public Transform leftDoorNode;
		[SerializeField] public Vector3 leftNodeOffset;
		[SerializeField] public Vector3 leftNodeRotation;
		[SerializeField] public  Transform rightDoorNode;
		[SerializeField] public Vector3 rightNodeOffset;
		[SerializeField] public Vector3 rightNodeRotation;
		
		[Header("SINGLE DOOR:")]
		[SerializeField] public Transform singleDoorNode;
		[SerializeField] public Vector3 singleNodeOffset;
		[SerializeField] public Vector3 singleNodeRotation;


		public Sequence animationSequence;
		public Vector3 singleNodeOriginalPos;
		public Vector3 singleNodeOriginalRotation;
		public Vector3 leftNodeOriginalPos;
		public Vector3 rightNodeOriginalPos;
		public Vector3 leftNodeOriginalRotation;
		public Vector3 rightNodeOriginalRotation;
		public TargetState targetState;
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			// The closed pose has to be captured before ApplyTargetState moves anything, since
			// both open and close tweens are measured from it.
			StoreOriginalTransforms();
			// targetState starts as Open, its first enum value, unless set in the inspector, so a
			// door opens on Awake by default.
			ApplyTargetState();
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CloseDoor()
		{
			//Cancel the current animation sequence if one is in progress.
			if(animationSequence != null)
			{
				// Killing the running sequence stops half-finished tweens from fighting the new
				// ones over the same transforms.
				animationSequence.Kill();
			}

			//Create a new 'Sequence'. Allows for multiple animations to play in an order we specify.
			animationSequence = DOTween.Sequence();

			//Establish the tweens now; the delay is prepended to the sequence afterwards.
			{
				#region Animate The Doors
				//If the door is using double doors, animate each door node. Otherwise, just animate the single door node.
				if(useDoubleDoors)
				{
					//Tell the sequence that we want the two door nodes to move somewhere. As well as the time it will take to reach the transform and the easing it will use for this operation.
					var leftDoorClose = leftDoorNode.DOLocalMove(leftNodeOriginalPos, durationClose).SetEase(closeEase);
					// Closing targets the stored original pose, so a door stopped midway still
					// ends fully shut.
					var rightDoorClose = rightDoorNode.DOLocalMove(rightNodeOriginalPos, durationClose).SetEase(closeEase);
					var leftDoorRotationClose = leftDoorNode.DOLocalRotate(leftNodeOriginalRotation, durationClose).SetEase(closeEase);
					var rigntDoorRotationClose = rightDoorNode.DOLocalRotate(rightNodeOriginalRotation, durationClose).SetEase(closeEase);
					
					//Tell the sequence that we want to 'Join' both door node animations at the same time (Instead of playing them one after another).
					animationSequence.Join(leftDoorClose);
					// Join runs all four tweens at once, so both leaves move and turn together
					// over durationClose.
					animationSequence.Join(rightDoorClose);
					animationSequence.Join(leftDoorRotationClose);
					animationSequence.Join(rigntDoorRotationClose);
				}
				else
				{
					//Tell the sequence that we want the door node to move somewhere. As well as the time it will take/the easing it will use to reach that target.
					animationSequence.Append(singleDoorNode.DOLocalMove(singleNodeOriginalPos, durationClose).SetEase(closeEase));
					// Append runs move and rotation one after the other, so a single door closes
					// in twice durationClose.
					animationSequence.Append(singleDoorNode.DOLocalRotate(singleNodeOriginalRotation, durationClose).SetEase(closeEase));
				}
				#endregion
			}
			animationSequence.PrependInterval(delayClose);

			animationSequence.Play();
			// targetState changes right away, before the delay or the tweens finish.
			targetState = TargetState.Closed;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OpenDoor()
		{
			if(animationSequence != null)
			{
				animationSequence.Kill();
			}

			animationSequence = DOTween.Sequence();

			{
				#region Animate The Doors
				if(useDoubleDoors)
				{
					// The open pose is original plus offset, for example a local x of 1 with an
					// offset of 1.5 slides to 2.5.
					var leftDoorOpen = leftDoorNode.DOLocalMove(leftNodeOriginalPos + leftNodeOffset, durationOpen).SetEase(openEase);
					var rightDoorOpen = rightDoorNode.DOLocalMove(rightNodeOriginalPos + rightNodeOffset, durationOpen).SetEase(openEase);
					// Euler angles are added, so a closed yaw of 0 with a rotation of 90 opens to
					// 90.
					var leftDoorRotationOpen = leftDoorNode.DOLocalRotate(leftNodeOriginalRotation + leftNodeRotation, durationOpen).SetEase(openEase);
					var rightDoorRotationOpen = rightDoorNode.DOLocalRotate(rightNodeOriginalRotation + rightNodeRotation, durationOpen).SetEase(openEase);
					
					
					animationSequence.Join(leftDoorOpen);
					animationSequence.Join(rightDoorOpen);
					animationSequence.Join(leftDoorRotationOpen);
					animationSequence.Join(rightDoorRotationOpen);
				}
				else
				{
					animationSequence.Append(singleDoorNode.DOLocalMove(singleNodeOriginalPos + singleNodeOffset, durationOpen).SetEase(openEase));
					animationSequence.Append(singleDoorNode.DOLocalRotate(singleNodeOriginalRotation + singleNodeRotation, durationOpen).SetEase(openEase));
				}

				#endregion
			}
			animationSequence.PrependInterval(delayOpen);

			// The tweens wait out delayOpen inside the sequence, which is played now.
			animationSequence.Play();

			targetState = TargetState.Open;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void StoreOriginalTransforms()
		{
			//Store the position of the door when it's closed
			if(useDoubleDoors)
			{
				// Only the nodes for the chosen layout are read, so the nodes of the other layout
				// may stay unassigned.
				leftNodeOriginalPos = leftDoorNode.localPosition;
				rightNodeOriginalPos = rightDoorNode.localPosition;
				leftNodeOriginalRotation = leftDoorNode.localEulerAngles;
				rightNodeOriginalRotation = rightDoorNode.localEulerAngles;
			}
			else
			{
				singleNodeOriginalPos = singleDoorNode.localPosition;
				singleNodeOriginalRotation = singleDoorNode.localEulerAngles;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ApplyTargetState()
		{
			// Called from Awake too, when animationSequence has not been created yet.
			animationSequence.Kill();
			if(targetState == TargetState.Open)
			{
				OpenDoor();
			}
			else
			{
				CloseDoor();
			}
		}

		public enum TargetState
		{
			Open,
			Closed
		}
	}

}
