/*
 * Adds two fields to the partial class: the active CompositeWeaponModule and a reload-status
 * visuals GameObject.
 */
using UnityEngine;
using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public partial class WeaponControlReloadStatus
	{
		public CompositeWeaponModule _activeWeaponModule;

		public GameObject _reloadStatusVisuals;
	}
}
