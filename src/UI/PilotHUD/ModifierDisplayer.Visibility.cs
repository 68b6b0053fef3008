using UnityEngine.UIElements;

namespace UI.PilotHUD
{
	public partial class ModifierDisplayer
	{
		/// <summary>
		/// Shows or hides the modifier pips with the HUD they belong to.
		/// </summary>
		public void EnableUI(bool enable)
		{
			if (modifierContainer == null)
				return;

			modifierContainer.style.display = enable ? DisplayStyle.Flex : DisplayStyle.None;
		}
	}
}
