using UnityEngine;

namespace Code.Gameplay
{
	public partial class SessionSectorInfo
	{
		/// <summary>
		/// The sector's icon on the galaxy map.
		/// </summary>
		public InteractableGalaxyUIObjectController iconObjectController;

		public string sectorName;
		public string solarSystemName;

		/// <summary>
		/// The padlock shown on the icon of a locked sector.
		/// </summary>
		public Sprite lock_o;
	}
}
