using System;
using SYSALIN.Space;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Serialization;
using Gameplay.Atmosphere;

namespace SYSALIN.Ship.Hull
{
	/// <summary>
	/// Shared door state: open and locked flags, doorway pressure, the linked portal and a
	/// controller built in Awake.
	/// </summary>
	public partial class AbstractDoor : MonoBehaviour
	{
		public Action DoorStateChanged;
		[FormerlySerializedAs("portal")] public RoomPortal Portal;
		[SerializeField] public bool permanentlyLocked = false;
		public bool isOpen;
		public bool isLocked;
		public float _doorwayPressure;
		public DoorAnimationProvider animationProvider;

		public DoorController doorController;

		//Some doors react to pressureChange. Airlocks, for example. Some simply need the physicality of being blocked or not.
		public float DoorwayPressure
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => _doorwayPressure;
		}

		public virtual bool IsOpen
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => isOpen;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// DoorStateChanged fires only on a real change, so setting the same value twice
				// raises no event.
				bool optionChange = isOpen != value;
				isOpen = value;
				if(optionChange)
					DoorStateChanged?.Invoke();
			}
		}

		public bool IsLocked
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => isLocked;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				bool changed = isLocked != value;
				isLocked = value;
				if (changed)
					OnDoorLockStateChanged?.Invoke(this, value);
			}
		}

		/// <summary>
		/// Raised with the door and its new state whenever the door is locked or unlocked.
		/// </summary>
		public event Action<AbstractDoor, bool> OnDoorLockStateChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Awake()
		{
			// The controller is created in Awake so it exists before any Start, including the
			// AirlockDoor override.
			doorController = GetComponentInParent<DoorController>();
			doorController?.RegisterDoor(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void Start()
		{
			if (Portal == null)
				FindClosestPortal();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetOpen(bool open)
		{
			// Writes the field directly, bypassing IsOpen, so DoorStateChanged is not raised.
			isOpen = open;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetDoorwayPressure(float pressure)
		{
			_doorwayPressure = pressure;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnMasterResolvedOpenOutcome(bool open)
		{
			//If the door needs to slam shut, hiss or whatever else a door does.
			//Instead of the door calling back toward the portal, the portal uses this function to check all the doors within a portal to see if they need to react.
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void FindClosestPortal()
		{
			// The search starts from the parent, so a door at the scene root is never linked to a
			// portal.
			if (transform.parent != null)
			{
				Portal = PortalUpwardsSearcher.FindClosestPortalByUpwardsSearch(transform.parent);
				// The door registers itself with the portal it finds, so the portal can reach its
				// doors later.
				if(Portal) Portal.AddDoor(this);
				else Debug.LogWarning("We couldn't find portal for door", this);
			}
			else
			{
				Debug.Log("Door's parent is null");
			}
		}
	}
}
