using Gameplay.Power;
using Gameplay.SpacePlatforms;
using System;
using Photon.Pun;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SYSALIN.Game.Player;
using SYSALIN.Ship.Modules;
using SYSALIN.Objects;
using SYSALIN.Space;
using UnityEngine.Events;
using UnityEngine.Serialization;
using System.Runtime.CompilerServices;

namespace SYSALIN.Ship.Hull
{
	public static class BuildSizeExtensions
	{
	}

	/// <summary>
	/// Socket that accepts carried cell modules, tracks build state and links to nearby sockets for
	/// rotation checks.
	/// </summary>
	public partial class BuildSocket : CarryablesSocket
	{

		[Flags]
		public enum BuildSocketCollider
		{
			Front = 1 << 0,
			Top = 1 << 1,
			Bottom = 1 << 2,
			Misc = 1 << 3
		}

		/// <summary>
		/// Sockets are spaced 4 units apart on the grid; the half size is 2.
		/// </summary>
		public const float BUILDSOCKET_UNIT_SIZE = 4f;
		public const float BUILDSOCKET_UNIT_SIZE_HALF = 2f;
		/// <summary>
		/// At 2.33, sockets 4 units apart are outside the neighbor range, so only closer ones get
		/// linked.
		/// </summary>
		public const float BUILDSOCKET_PROXIMITY_CLEAR_BUILDING = 2.33f;
		public const float UPGRADE_WAIT_DURATION = 2f;
		private Action<BuildState> m_buildStateChanged;
		public event Action<BuildState> BuildStateChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add => m_buildStateChanged += value;
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove => m_buildStateChanged -= value;
		}
		
		public UnityEvent UpgradeStarted;
		public UnityEvent UpgradeFinished;
		public UnityEvent UpgradeCompleting;
		public UnityEvent UpgradeStartDelay;
		public BuildSize Size;
		[FormerlySerializedAs("m_disableWhenOccupied")] public GameObject[] DisableWhenOccupied;
		public Collider FrontCollider;
		public Collider TopCollider;
		public Collider BottomCollider;
		public Collider[] ConnectedColliders;

		public CellModule m_installedModule;
		public BuildState m_buildState = BuildState.Unbuilt;

		public CellModule InstalledModule
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => m_installedModule;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => m_installedModule = value;
		}

		public BuildState BuildState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => m_buildState;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Listeners are told only about real changes; setting the same state again is
				// silent.
				bool optionChange = m_buildState != value;
				m_buildState = value;

				if (optionChange)
					m_buildStateChanged?.Invoke(m_buildState);
			}
		}
		public List<BuildSocket> BuildSocketNeighbors = new List<BuildSocket>();
		public int Index;

		public PowerPropagator PowerProp;

		public GameObject UpgradeOutline;
		public GameObject ConstructDeconstructColliderGameObject;

		public Action<CellModule> OnModuleSet;
		//Determined by CellModule, which is placed by an upgrade (the box with the small computer) on a BuildSocket
		//Most CellModules (with the exception of walls? and ducts and a couple of others) are placed on a BuildSocket (ex: the ReactorModule)

		public MovingSpacePlatform movingSpacePlatform;

		/// <summary>
		/// While false, nothing can be placed on the socket.
		/// </summary>
		public bool AllowDisplace = true;

		/// <summary>
		/// The kind of module the socket takes: modules of its size.
		/// </summary>
		public BuildSize socketType => Size;

		/// <summary>
		/// The socket as a carryable socket.
		/// </summary>
		public CarryablesSocket CarryablesSocket => this;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void Awake()
		{
			base.Awake();
			// Every socket starts out Upgrading, which replaces the Unbuilt default before any
			// Start runs.
			BuildState = BuildState.Upgrading;
		}

		[PunRPC, MethodImpl(MethodImplOptions.NoInlining)]
		public void SetBuildState(byte state)
		{
			// The byte is cast straight to BuildState, so the caller must send a valid enum value.
			BuildState = (BuildState)state;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IEnumerator UpgradeStartDelayed()
		{
			BuildState = BuildState.Upgrading;
			// Stays in Upgrading for UPGRADE_WAIT_DURATION, 2 seconds, then fires the delay event
			// and becomes Built.
			yield return new WaitForSeconds(UPGRADE_WAIT_DURATION);
			UpgradeStartDelay?.Invoke();
			BuildState = BuildState.Built;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetModule(CellModule module)
		{
			InstalledModule = module;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool DoesAccept(CarryableObject carryable)
		{
			// While AllowDisplace is false nothing can be placed here, whatever it carries.
			if (!AllowDisplace)
				return false;
			// Only carryables that have a CellModule component are accepted.
			return carryable.TryGetComponent(out CellModule _);
		}

		//Links all the sockets based on proximity.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void LinkBuildSocketNeighbors(List<BuildSocket> sockets)
		{
			Vector3 socketPosition = gameObject.transform.position;
			List<BuildSocket> neighbors = new List<BuildSocket>();

			foreach (BuildSocket socket in sockets)
			{
				// Unbuilt sockets and this socket itself are skipped; sockets in any other state
				// can become neighbors.
				if (socket == this || socket.BuildState == BuildState.Unbuilt)
					continue;

				if (Vector3.Distance(socketPosition, socket.transform.position) <= BUILDSOCKET_PROXIMITY_CLEAR_BUILDING)
					neighbors.Add(socket);
			}

			// The list is rebuilt on every call, so neighbors that moved out of range are dropped.
			BuildSocketNeighbors = neighbors;
		}

		//Used before attempting a rotation/after loading. Checks what BuildSockets are connected to itself. If that BuildSocket is in the BuildState.Built, and its installed module is a wall or a vertical pipe, then that is blocking the rotation
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool AnyBlockingNeighbors()
		{
			foreach (BuildSocket neighbor in BuildSocketNeighbors)
			{
				// Neighbors that are not fully Built never block, even when a module is installed.
				if (neighbor.BuildState != BuildState.Built)
					continue;

				if (neighbor.InstalledModule is CellModuleWall || neighbor.InstalledModule is CellModulePipeVertical)
					return true;
			}

			return false;
		}
	}

}
