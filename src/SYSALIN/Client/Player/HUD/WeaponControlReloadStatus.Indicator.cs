using Gameplay.CompositeWeapons;

namespace SYSALIN.Client.Player.HUD
{
	public partial class WeaponControlReloadStatus
	{
		/// <summary>
		/// Shows the reload visuals while the active weapon's bullet magazine reloads; the screen
		/// calls this every frame.
		/// </summary>
		public void UpdateReloadIndicator()
		{
			if (_reloadStatusVisuals == null)
			{
				return;
			}
			var magazine = _activeWeaponModule != null ? _activeWeaponModule.MagazineModule as BulletMagazine : null;
			var reloading = magazine != null && magazine.IsReloading;
			if (_reloadStatusVisuals.activeSelf != reloading)
			{
				_reloadStatusVisuals.SetActive(reloading);
			}
		}

		/// <summary>
		/// Ends the magazine fill display: the indicator is driven from the screen's Update rather
		/// than by coroutines, so ending it hides the visuals and lets go of the weapon.
		/// </summary>
		public void StopAllMagazineFillCoroutine()
		{
			if (_reloadStatusVisuals != null)
			{
				_reloadStatusVisuals.SetActive(false);
			}
			_activeWeaponModule = null;
		}
	}
}
