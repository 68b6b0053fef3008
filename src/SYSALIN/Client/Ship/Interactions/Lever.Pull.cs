using Photon.Pun;
using UnityEngine;

namespace SYSALIN.Client.Ship.Interactions
{
	public partial class Lever
	{
		/// <summary>
		/// Which lever of its module this is (engines have one charge lever each).
		/// </summary>
		[SerializeField] public int leverIndex;

		/// <summary>
		/// Whether the lever may be pulled now, and whether players can interact with it at all.
		/// </summary>
		public bool leverCanPull = true;

		public bool leverInteractive = true;

		/// <summary>
		/// The pull state the lever returns to when its module resets it.
		/// </summary>
		public bool defaultCanPull = true;

		/// <summary>
		/// Whether players can grab the lever's handle and whether pulling moves it.
		/// </summary>
		public bool Grabbable = true;

		public bool Pullable = true;

		public PullStatus PullStatus = PullStatus.In;

		public bool CanPull => leverCanPull && leverInteractive;

		/// <summary>
		/// True while the local player points at the lever within reach.
		/// </summary>
		public bool isHovered => Activated;

		/// <summary>
		/// True when this client owns the lever's network object (or it has none).
		/// </summary>
		public bool IsMine
		{
			get
			{
				var view = GetComponentInParent<PhotonView>();
				return view == null || view.IsMine;
			}
		}

		public void SetCanPullState(bool canPull)
		{
			leverCanPull = canPull;
		}

		/// <summary>
		/// Sets the default pull state and puts the lever in it.
		/// </summary>
		public void SetDefaultCanPullState(bool canPull)
		{
			defaultCanPull = canPull;
			leverCanPull = canPull;
		}
	}
}
