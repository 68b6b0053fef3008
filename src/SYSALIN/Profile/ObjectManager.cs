using System.Collections.Generic;
using ResourceAssets;

namespace SYSALIN.Profile
{
	/// <summary>
	/// Looks up the game's item definitions by id: the weapon list and the unlockable items.
	/// </summary>
	public class ObjectManager
	{
		private static ObjectManager _instance;

		public static ObjectManager instance => _instance ??= new ObjectManager();

		public List<WeaponDef> weaponDb = new List<WeaponDef>();

		/// <summary>
		/// The unlockable item with this id, or null when the unlock container is not loaded or
		/// does not list it.
		/// </summary>
		public bool GetUnlockByGuid(string id, out UnlockItemDef def)
		{
			UnlockContainer container = UnlockContainer.Instance;
			def = container != null ? container.Get(GUIDUnion.Parse(id)) : null;
			return def != null;
		}
	}
}
