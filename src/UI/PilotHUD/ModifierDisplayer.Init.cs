using SYSALIN.Ship.Modules;
using UnityEngine.UIElements;

namespace UI.PilotHUD
{
	public partial class ModifierDisplayer
	{
		/// <summary>
		/// Shows the module's stat modifiers in the container; true when there is at least one to
		/// show.
		/// </summary>
		public bool Init(VisualElement container, CellModule targetModule)
		{
			if (container == null)
			{
				return false;
			}

			modifierContainer = container;
			Setup(targetModule, false);
			return mods.Count > 0;
		}

		/// <summary>
		/// Stops following the module's stat changes; the pips shown stay.
		/// </summary>
		public void StopSubscription()
		{
			StopTracking();
		}
	}
}
