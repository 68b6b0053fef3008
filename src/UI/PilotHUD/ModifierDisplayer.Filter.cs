using Gameplay.Utilities;

namespace UI.PilotHUD
{
	public partial class ModifierDisplayer
	{
		/// <summary>
		/// True for stats the list does not show: empty entries and stat types hidden from it.
		/// </summary>
		public bool Skip(StatTagCollection.CachedStat stat, string showCategory)
		{
			return stat == null || stat.mod == null || HSStatics.IsHidden(showCategory, stat.mod.StatType);
		}
	}
}
